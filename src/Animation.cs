/*
 * Declares Animation, which holds an array of aniSection entries, and aniSection.
 */
namespace Blockey
{
    partial class Animation
    {
        private aniSection[] section;

        public Animation()
        {
        }

        public void addSection()
        {
        }
    }

    class aniSection
    {
    }
}
