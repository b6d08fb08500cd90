/*
 * Keeps a static table of key to "value/type" text that mirrors saved player values, writes it to
 * a text file as "key=value/type;" entries and reads it back. The backup_save* methods fill the
 * table. Backup_save_to_file writes it unless the stored rank is higher than the current one, and
 * Backup_load_from_file rebuilds it from disk. Recovering_data then pushes the loaded entries into
 * PlayerPrefs by their type suffix, and sample_data builds a short localized summary for display.
 * The file location comes from checkpath, which each file method calls itself before touching the
 * disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class Backup : MonoBehaviour
{

    /// <summary>
    /// Set from the backup file's last write time on load and shown as the date in sample_data.
    /// </summary>
    public static DateTime fechaultimacopia; 
    /// <summary>
    /// Each value is its text followed by "/int", "/float" or "/string", for example "150/int".
    /// </summary>
    public static Dictionary<string,string> DatosBackup = new Dictionary<string,string>();
    public static string backup_filename = "backup.txt";
    /// <summary>
    /// Set only after a file was found and read through without an exception.
    /// </summary>
    public static bool backup_loaded = false;

    public static string filepath = string.Empty;

    public static string sampledata = string.Empty;

    /// <summary>
    /// Caches the rank parsed from the table; zero means not yet parsed, so a stored rank of zero
    /// is parsed again on every save.
    /// </summary>
    public static float rango_data = 0;

    void Start()
    {
    }
    
    void Update()
    {
    }

    /// <summary>
    /// Sets the folder for the backup file, ending in "/": the persistent data path on iOS and
    /// Android, otherwise a DataPlayer folder beside the data folder.
    /// </summary>
    public static void checkpath()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            filepath = Application.persistentDataPath + "/";
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            filepath = Application.dataPath + "/../DataPlayer/";
        }
        else
        {
            filepath = Application.dataPath + "/../DataPlayer/";
        }
    }

    public static void sample_data()
    {
        string data = " ";
        // The summary needs more than two entries; otherwise sampledata stays a single space.
        if(DatosBackup != null && DatosBackup.Count > 2)
        {
            data += "\n " + LoadLanguage.gettext("date")+": "+ fechaultimacopia.ToString() + "   ";

            if(DatosBackup.ContainsKey("money"))
            {
                // A value such as "150/int" splits into "150" and "int", and only the number part
                // is shown.
                string[] parts = DatosBackup["money"].Split('/');
                if(parts.Length == 2)
                    data += "\n " + LoadLanguage.gettext("money")+": "+ parts[0] + "  " ;
            }

            if(DatosBackup.ContainsKey("gold"))
            {
                string[] parts = DatosBackup["gold"].Split('/');
                if(parts.Length == 2)
                    data += "\n " +  LoadLanguage.gettext("gold")+": "+ parts[0] + "  " ;
            }
        }
        sampledata = data;
    }

    public static void Backup_load_from_file()
    {
        try
        {

            checkpath();

            string fullpath = filepath + backup_filename;

            if (System.IO.File.Exists(fullpath))
            {

                fechaultimacopia = System.IO.File.GetLastWriteTime(fullpath);

                System.IO.StreamReader sr = new System.IO.StreamReader(fullpath);

                // Replacing the table discards any entries added before loading.
                DatosBackup = new Dictionary<string,string>();

                string datasrc = sr.ReadToEnd();

                if (datasrc.Length > 0)
                {

                    // Splitting "money=150/int;gold=3/int;" gives the two entries plus a trailing
                    // empty piece, which the length check below drops.
                    string[] datacouple = datasrc.Split(';');


                    foreach (string itempairline in datacouple)
                    {

                        string[] itempair = itempairline.Split('=');

                        // A piece with no '=' or more than one is skipped; a key repeated in the
                        // file makes Add throw, which the catch reports, leaving backup_loaded
                        // false.
                        if (itempair.Length == 2)
                        {

                            DatosBackup.Add(itempair[0], itempair[1]);
                        }    


                    }
                }

                sr.Close();
                backup_loaded = true;
                Debug.Log("BACKUP Load from file");
            }
        }
        catch (System.Exception)
        {
            Debug.Log("Archivo backup.txt no se puede LEER!");
        }
    }

    public static void Backup_save_to_file()
    {
        try
        {
            // The rank guard applies only when the table holds a rank entry; without one the file
            // is always written.
            float rank_act = SaveLoadData.loadFloat("rank", 0);
            if(DatosBackup.ContainsKey("rank"))
            {
                float rank_guardado = 0;
                if(rango_data == 0)
                {
                    string[] parts = DatosBackup["rank"].Split('/');
                    if(parts.Length == 2)
                    {
                        float.TryParse(parts[0], out rank_guardado);
                        rango_data = rank_guardado;
                    }
                }
                else
                {
                    rank_guardado = rango_data;
                }
                // Example: current rank 3 and stored "5/float" give 3 < 5, so the method returns
                // and the existing file is left as it is.
                if(rank_act < rank_guardado)
                {
                    Debug.Log("Archivo backup.txt no se guardara porque el rango del juego es menor que el guardado!"+rank_act+"<"+rank_guardado);
                    return;
                }
                else
                {
                    Debug.Log("Archivo backup.txt se guardara!"+rank_act+"<"+rank_guardado);
                }
            }


            checkpath();//Check filepath indicramente
            string fullpath = filepath + backup_filename;
            
            
            
            // The writer replaces the file's contents, so the whole table is rewritten as one
            // string.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(fullpath);

            string dataval = string.Empty;

            foreach (string itemkey in DatosBackup.Keys)
            {

                string item = itemkey + "=" + DatosBackup[itemkey] + ";";
                dataval += item;
            }
            
            sw.Write(dataval);
            sw.Close();
        }
        catch (System.Exception)
        {
            Debug.Log("Archivo backup.txt no se puede guardar");
        }
        
    }


    public static void Recovering_data()
    {
        // Restores nothing unless both money and gold entries exist.
        if (DatosBackup.Count > 0 && DatosBackup.ContainsKey("money") && DatosBackup.ContainsKey("gold"))
        {
            Debug.Log("DatosBackup count:" + DatosBackup.Count);
            foreach(string item in DatosBackup.Keys)
            {
                Debug.Log("key:"+ item);
                string[] value_type = DatosBackup[item].Split('/');
                // A value containing '/' splits into more than two parts and is skipped; an
                // unknown type suffix is logged but sets nothing.
                if(value_type.Length == 2)
                {
                    switch(value_type[1])
                    {
                        case "int":
                        int val = 0;
                        // Text that fails to parse is written as zero.
                        int.TryParse(value_type[0],out val);
                            PlayerPrefs.SetInt(item,val);
                            break;
                        case "float":
                        float valfloat = 0;
                        float.TryParse(value_type[0],out valfloat);
                            PlayerPrefs.SetFloat(item,valfloat);
                            break;
                        case "string":
                            PlayerPrefs.SetString(item,value_type[0]);
                            break;
                    }
                    
                    Debug.Log("recovering data:"+ item +" value("+value_type[1]+"): "+value_type[0]);
                }
            }
        }
    }
    
    /// <summary>
    /// Overwrites an existing entry or adds a new one, tagging the value with its type for
    /// Recovering_data.
    /// </summary>
    public static void backup_saveInt(string key, int value)
    {
        
        if (DatosBackup.ContainsKey(key))
        {
            DatosBackup[key] = value.ToString() + "/int";
        }
        else
        {
            string item1 = value.ToString() + "/int";
            DatosBackup.Add(key, item1);
        }
    }
    
    
    public static void backup_saveFloat(string key, float value)
    {
        if (DatosBackup.ContainsKey(key))
        {
            DatosBackup[key] = value.ToString()+ "/float";
        }
        else
        {
            string item1 = value.ToString()+ "/float";
            DatosBackup.Add(key, item1);
        }
    }
    
    
    public static void backup_saveString(string key, string value)
    {
        if (DatosBackup.ContainsKey(key))
        {
            DatosBackup[key] = value + "/string";
        }
        else
        {
            string item1 = value + "/string";
            DatosBackup.Add(key, item1);
        }
    }
    
    /// <summary>
    /// Removes an entry of any type, not only strings; a missing key is ignored.
    /// </summary>
    public static void backup_deleteString(string key)
    {
        if (DatosBackup.ContainsKey(key))
        {
            DatosBackup.Remove(key);
        }
    }

    /// <summary>
    /// Does nothing unless DeadHunter.MODE_DEVELOPER is set.
    /// </summary>
    public static void backup_deletefile()
    {
        if(!DeadHunter.MODE_DEVELOPER)
            return;

        checkpath();//Check filepath indicramente
        string fullpath = filepath + backup_filename;
        if (System.IO.File.Exists(fullpath))
        {
            System.IO.File.Delete(fullpath);
        }
    }
    
}
