/*
 * Holds one menu section's title and a growing list of options with a matching list of detail
 * strings. addOption copies both arrays into new ones one slot longer. This keeps options[i]
 * paired with optionsDetail[i] and optionLength equal to their length. Nothing here changes
 * currentSelection.
 */
namespace Blockey
{
    class MenuSection
    {
        private int sectionNumber;
        public string[] options;
        public string sectionName;
        public string[] optionsDetail;
        public int optionLength;
        public int currentSelection;


        public MenuSection(int id, string sectionTitle)
        {
            this.sectionNumber = id;
            this.options = new string[0];
            this.optionsDetail = new string[0];
            this.optionLength = this.options.Length;
            this.sectionName = sectionTitle;
        }

        public void addOption(string optionString, string detail)
        {
            // Each call copies every existing entry, so adding n options costs time proportional
            // to n².
            string[] newList = new string[this.optionLength + 1];
            string[] newDetail = new string[this.optionLength + 1];
            for (int i = 0; i < this.optionLength; i++)
            {
                newList[i] = this.options[i];
                newDetail[i] = this.optionsDetail[i];
            }
            newList[this.optionLength] = optionString;
            newDetail[this.optionLength] = detail;
            this.options = newList;
            this.optionsDetail = newDetail;
            this.optionLength = newList.Length;
        }

    }
}
