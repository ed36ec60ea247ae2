using System.IO;

namespace SOLRANEX.Utilities
{
    public static class DataUtility
    {
        /// <summary>Writes the text into the file of that name in the folder, creating the folder where it is missing.</summary>
        public static void SaveFile(string fileName, string folder, string content)
        {
            // Does nothing when the folder exists. An existing file is overwritten.
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, fileName), content);
        }
    }
}
