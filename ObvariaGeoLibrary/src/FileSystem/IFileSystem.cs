/*
 * Declares two parameterless operations, one opening and one writing a file.
 */
namespace Obvaria.GeoLibrary.FileSystem
{
    public interface IFileSystem
    {
        void OpenFile();

        void WriteFile();


    }
}
