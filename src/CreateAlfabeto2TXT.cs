/*
 * Builds, at Start, the set of distinct characters found in text resources for five languages and
 * writes it as one string to alfabeto.txt. loadLanguages names a language file and twelve note
 * files for each language code, loadcharacters reads each resource and appends every character not
 * seen before in first-seen order, and guardarAlfabeto picks the output folder by platform and
 * writes the result.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CreateAlfabeto2TXT : MonoBehaviour {

    /// <summary>
    /// Holds each character already appended, so alfabeto and this list must grow together to keep
    /// the output free of duplicates.
    /// </summary>
    List<string> characters_final;
    string alfabeto = string.Empty;
    string alfabeto_filename = "alfabeto.txt";
    string filepath = string.Empty;
    // Use this for initialization
    void Start () {
        characters_final = new List<string>();

        loadLanguages("es");
        loadLanguages("en");
        loadLanguages("fr");
        loadLanguages("it");
        loadLanguages("de");

        guardarAlfabeto();

    }

    // Update is called once per frame
    void Update () {
		
	}

    private void loadLanguages( string language)
    {
        loadcharacters("language_" + language);
        loadcharacters("notes/note1_" + language);
        loadcharacters("notes/note2_" + language);
        loadcharacters("notes/note3_" + language);
        loadcharacters("notes/note4_" + language);
        loadcharacters("notes/note5_" + language);
        loadcharacters("notes/note6_" + language);
        loadcharacters("notes/note7_" + language);
        loadcharacters("notes/note8_" + language);
        loadcharacters("notes/note9_" + language);
        loadcharacters("notes/note10_" + language);
        loadcharacters("notes/note11_" + language);
        loadcharacters("notes/note12_" + language);

    }

    private void loadcharacters(string fullname)
    {

        var txt = new TextAsset();
        // If no TextAsset exists at this path, Resources.Load returns null and reading txt.bytes
        // throws, stopping the remaining loads and the save.
        txt = (TextAsset)Resources.Load(fullname, typeof(TextAsset));
        Stream s = new MemoryStream(txt.bytes);
        StreamReader sr = new StreamReader(s);
        using (StreamReader reader = new StreamReader(s))
        {
            string data = reader.ReadToEnd();

            foreach (char c in data.ToCharArray())
            {
                string cc = c.ToString();
                // Example: after "hola" the alphabet is "hola"; reading "hello" then skips h, l, l
                // and o and appends only e, giving "holae".
                if (!characters_final.Contains(cc))
                {
                    characters_final.Add(cc);
                    alfabeto += cc;
                }
            }
            Debug.Log("alfabeto:"+alfabeto);
        }

        sr.Close();
    }

    private void checkpath()
    {
        // iOS and Android write to persistentDataPath; every other platform writes to a DataPlayer
        // folder beside the data folder, which must already exist because StreamWriter does not
        // create directories.
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            //PERSISTENT DATA PATH ES VISIBLE DESDE iTUNES O EQUIVALENTES
            filepath = Application.persistentDataPath + "/";
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
            filepath = Application.dataPath + "/../DataPlayer/";
        else
            filepath = Application.dataPath + "/../DataPlayer/";
    }

    private void guardarAlfabeto()
    {
        checkpath();
        string destination = filepath + alfabeto_filename;
        // This constructor overwrites an existing file, so each run replaces the previous alphabet
        // instead of appending to it.
        StreamWriter file = new StreamWriter(destination);
        file.Write(alfabeto);

        file.Close();
    }
}
