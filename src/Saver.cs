/*
 * Reads and writes whole text files named name.extension, by default under
 * Application.persistentDataPath, and deletes .json files there. Each save overwrites any existing
 * file and adds a trailing line ending. Loads return EMPTY when the file is missing, so callers
 * always get a string back.
 */
using System.IO;
using UnityEngine;

public class Saver
{
    public const string EMPTY = "{}";

    public static void save(string data, string name, string fileExtension = "json")
    {
        StreamWriter writer = File.CreateText(Application.persistentDataPath + "/" + name + "." + fileExtension);
        writer.WriteLine(data);
        writer.Close();
    }

    public static void saveToPath(string data, string name, string path, string fileExtension = "json")
    {
        StreamWriter writer = File.CreateText(path + "/" + name + "." + fileExtension);
        writer.WriteLine(data);
        writer.Close();
    }

    public static string load(string fileName, string fileExtension = "json")
    {
        string pathToFile = (Application.persistentDataPath + "/" + fileName + "." + fileExtension);
        // Returned unchanged when no file exists, so a missing save reads as an empty JSON object
        // rather than null.
        string data = EMPTY;

        if (File.Exists(pathToFile))
        {
            StreamReader reader = File.OpenText(Application.persistentDataPath + "/" + fileName + "." + fileExtension);
            data = reader.ReadToEnd();
            reader.Close();
        }
        

        return data;
    }

    public static string loadFromPath(string filePath)
    {
        string data = EMPTY;

        if (File.Exists(filePath))
        {
            StreamReader reader = File.OpenText(filePath);
            data = reader.ReadToEnd();
            reader.Close();
        }

        return data;
    }

    public static string getPath(string name)
    {
        // Builds the same path that save and load use with the default extension, without touching
        // the disk.
        string fileExtension = "json";
        return Application.persistentDataPath + "/" + name + "." + fileExtension;
    }

    public static void DeleteFile(string fileName)
    {
        string pathToFile = (Application.persistentDataPath + "/" + fileName + ".json");
        if (File.Exists(pathToFile))
        {
            File.Delete(pathToFile);
        }
    }
}
