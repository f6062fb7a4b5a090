using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GarsaVik.Client.LayoutControls.Tools
{
  public static class FileSystemHelper
  {
	  public enum Entity
	  {
		  File,
		  Folder,
		  Both
	  }

	  public static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
    {
      var dir = new DirectoryInfo(sourceDirName);
      // Read before the existence check, so a missing source throws DirectoryNotFoundException
      // from here instead of the custom message.
      var dirs = dir.GetDirectories();
      // If the source directory does not exist, throw an exception.
      if (!dir.Exists)
        throw new DirectoryNotFoundException(
          "Source directory does not exist or could not be found: "
          + sourceDirName);

      // If the destination directory does not exist, create it.
      if (!Directory.Exists(destDirName))
      {
        Directory.CreateDirectory(destDirName);
      }

      // Get the file contents of the directory to copy.
      var files = dir.GetFiles();
      foreach (var file in files)
      {
        var temppath = Path.Combine(destDirName, file.Name);
        // Existing files in the destination are not overwritten; copying into a filled folder
        // throws IOException.
        file.CopyTo(temppath, false);
      }

      // If copySubDirs is true, copy the subdirectories.
      if (copySubDirs)
      {
        foreach (var subdir in dirs)
        {
          var temppath = Path.Combine(destDirName, subdir.Name);
          DirectoryCopy(subdir.FullName, temppath, true);
        }
      }
    }

    /// <summary>
    /// Example: "C:\Data" existing gives "C:\Data(1)", or "C:\Data(2)" if that exists too. Names
    /// are checked, not reserved.
    /// </summary>
    public static string GetFreeFolderName(this string sourceDirName)
    {
      if (Directory.Exists(sourceDirName))
      {
        return GetFreeFolderName(sourceDirName, 1);
      }
      return sourceDirName;
    }

    public static string GetFreeFileName(this string sourceFileName)
    {
      if (File.Exists(sourceFileName))
      {
        return GetFreeFileName(sourceFileName, 1);
      }
      return sourceFileName;
    }

    /// <summary>
    /// Nested folders are always summed recursively, because the recursive call uses the default
    /// includeSubDir.
    /// </summary>
    public static long DirectorySize(this DirectoryInfo dInfo, bool includeSubDir = true)
    {
      // Enumerate all the files
      var totalSize = dInfo.EnumerateFiles().Sum(file => file.Length);

      // If Subdirectories are to be included, enumerate through them - this is a recursive call
      if (includeSubDir)
      {
        totalSize += dInfo.EnumerateDirectories().Sum(dir => dir.DirectorySize());
      }

      return totalSize;
    }

	  /// <summary>
	  ///  Получает информацию о наличии дочерних элементов заданного типа
	  /// </summary>
	  /// <param name="sourceDirName"></param>
	  /// <param name="type"></param>
	  /// <param name="allowHidden"></param>
	  /// <returns></returns>
	  public static bool DirectoryHasChild(this string sourceDirName, Entity type = Entity.Both, bool allowHidden = false)
	  {
			// Only entries of the given type count: files, subfolders or both.
			return (type == Entity.File ? Directory.GetFiles(sourceDirName)
				: type == Entity.Folder ? Directory.GetDirectories(sourceDirName)
				: Directory.GetFileSystemEntries(sourceDirName))
				.Select(x => new DirectoryInfo(x))
				.Any(info => allowHidden || (info.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden);
	  }

    private static string GetFreeFolderName(string sourceDirName, int index)
    {
      var fullName = sourceDirName + '(' + index + ')';
      if (Directory.Exists(fullName))
      {
        return GetFreeFolderName(sourceDirName, index + 1);
      }
      return fullName;
    }

    private static string GetFreeFileName(string sourceFileName, int index)
    {
      var path = Path.GetDirectoryName(sourceFileName);
      // Example: "a\report.txt" becomes "a\report(1).txt"; the index goes on rising until a free
      // name is found.
      var filename = Path.GetFileNameWithoutExtension(sourceFileName) + '(' + index + ')';
      var ext = Path.GetExtension(sourceFileName);
		  if(path != null)
      filename = Path.Combine(path, filename);
      if(ext != null)
        filename += ext; 
		if (File.Exists(filename))
      {
        return GetFreeFileName(sourceFileName, index + 1);
      }
      return filename;
    }
  }
}
