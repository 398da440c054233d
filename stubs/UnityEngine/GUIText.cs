// Stand-in for the Unity engine's GUIText (not on these machines): nothing is drawn; the screen rect is
// measured with a fixed width per character and a fixed line height.
namespace UnityEngine
{
    public class GUIText : Behaviour
    {
        internal const float CharWidth = 10f;
        internal const float LineHeight = 20f;

        public string text = string.Empty;

        /// <summary>
        /// Placed at the object's position in viewport units (0 to 1); as wide as the longest line
        /// (lines split on '\n') and one line height per line.
        /// </summary>
        public Rect GetScreenRect()
        {
            string[] lines = text.Split('\n');
            int longest = 0;
            foreach (string line in lines)
            {
                longest = line.Length > longest ? line.Length : longest;
            }
            Vector3 position = transform.position;
            return new Rect(position.x * Screen.width, position.y * Screen.height, longest * CharWidth, lines.Length * LineHeight);
        }
    }
}
