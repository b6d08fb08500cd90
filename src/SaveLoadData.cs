/*
 * Stores game values by key through EncryptedPlayerPrefs as strings and parses them back, with
 * defaults when a key is absent. It also reads save files in the player data folder, where each
 * entry is key;value and entries are split by '=', decrypting them first. Encrypt and Decrypt turn
 * text into Base64 Rijndael CBC data with a key derived from the device identifier, or pass it
 * through when DeadHunter.SAVEDATA_ENCRYPTED is off. Decrypt reports failure through the static
 * ErrorFile flag, which callers check right after the call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class SaveLoadData : MonoBehaviour {

    private static readonly string passwordHash = "PASSWORD_HASH_PLACEHOLDER";
    private static readonly string saltKey = "SALT_KEY_PLACEHOLDER";
    private static readonly string vectorKey = "IV_PLACEHOLDER16";

    /// <summary>
    /// Key/value pairs parsed from the backup file by load_from_backupfile; fileloaded turns true
    /// once that succeeds.
    /// </summary>
    public static Dictionary<string, string> Datos = new Dictionary<string, string>();
    /// <summary>
    /// Pairs parsed by is_data_on_file_ok, kept in a separate map so a check leaves Datos
    /// untouched.
    /// </summary>
    public static Dictionary<string, string> DatosCheck = new Dictionary<string, string>();
    public static bool fileloaded = false;
    /// <summary>
    /// Empty until checkpath runs; the file methods call it when it is still empty.
    /// </summary>
    public static string filepath = "";
    public static string myfilename = "dhsaved.dat";
    public static string myfilenamebackup = "dhsaved_backup.dat";
    public static string myfilenametemp = "dhtemp.dat";

    //ERROR FILE!!!!
    public static bool ErrorFile=false;
    //ERROR AL ENCRYPTAR
    public static bool ErrorAlEncryptar = false;

    /// <summary>
    /// Mobile players use the persistent data folder; Windows and every other platform use a
    /// DataPlayer folder beside the game's data folder. The path ends with a slash so file names
    /// can be appended.
    /// </summary>
    public static void checkpath() {
        //ON IOS OR ANDROID
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) 
            filepath = Application.persistentDataPath+"/";
        else if (Application.platform == RuntimePlatform.WindowsPlayer) 
            filepath = Application.dataPath +"/../DataPlayer/";
        else filepath = Application.dataPath +"/../DataPlayer/";
    }

    /// <summary>
    /// Only sets the PlayerPrefs int savePrefs to 1; no stored keys are removed here.
    /// </summary>
    public static void resetall() {
        PlayerPrefs.SetInt("savePrefs",1);
    }

    // Use this for initialization
    void Start () {
    
    }

    /// <summary>
    /// Counts lines in the given text, not in a file on disk: empty text gives 0, "a\nb" gives 2.
    /// </summary>
    private static int CountLinesInFile(string f) {
        int count = 0;
        using (StringReader r = new StringReader(f)) {
            while (r.ReadLine() != null) { count++; }
        }
        return count;
    }

    //LoadData
    public static float loadFloat(string key, float defaultvalue) {
        if (PlayerPrefs.HasKey(key)) {
            float value = defaultvalue;
            // If parsing fails, TryParse sets value to 0, so 0 comes back rather than
            // defaultvalue.
            float.TryParse(EncryptedPlayerPrefs.GetString(key),out value);
            return (value);
        }
        return defaultvalue;
    }

    public static void saveFloat(string key, float value, bool savingtofile = false) {												//save data to memory / file
        // Three decimals are kept, e.g. 1.23456 is stored rounded to 1.235.
        string datasave = value.ToString("0.000");
        EncryptedPlayerPrefs.SetString(key, datasave);
    }

    public static string loadString(string key, string defaultvalue) {
        if (PlayerPrefs.HasKey(key)) {
            return (EncryptedPlayerPrefs.GetString(key));
        }
        return defaultvalue;
    }

    public static void saveString(string key, string value, bool savingtofile = false) {                                              //save data to memory / file
        EncryptedPlayerPrefs.SetString(key, value);
    }

    public static void saveInt(string key, int value, bool alwaysapply = false) {
        string datasave = value+string.Empty;
        EncryptedPlayerPrefs.SetString(key, datasave);
    }

    public static void Save<T>(string key, T value, PlayerPrefsStringDataSerializer<T> serializer)
    {
        // The serializer turns the value into one string, which is stored under the key like any
        // other.
        EncryptedPlayerPrefs.SetString(key, serializer.Save(value));
    }

    public static T Load<T>(string key, PlayerPrefsStringDataSerializer<T> serializer, T defaultValue)
    {
        if (PlayerPrefs.HasKey(key))
        {
            T value = defaultValue;
            // Any exception from reading or from the serializer yields defaultValue, so a
            // malformed entry does not reach the caller as an exception.
            try
            {
                value = serializer.Load(EncryptedPlayerPrefs.GetString(key));
            }
            catch(System.Exception)
            {
                value = defaultValue;
            }
            return value;
        }
        return defaultValue;
    }

    public static void SaveLong(string key, long value)
    {
        EncryptedPlayerPrefs.SetString(key, value.ToString());
    }

    public static long LoadLong(string key, long defaultValue)
    {
        if (PlayerPrefs.HasKey(key))
        {
            long value = defaultValue;
            // On failure the raw PlayerPrefs text is reported with the key and version; TryParse
            // leaves value at 0, which is returned.
            if (!long.TryParse(EncryptedPlayerPrefs.GetString(key), out value))
            {
                Debug.Log("ERROR AL LEER VARIABLE INT: " + key);
                Metricas.flurry_logErrorEncrypted(key, PlayerPrefs.GetString(key), "_parseLong", DeadHunter.version);
            }
            return (value);
        }

        return defaultValue;
    }

    public static void saveIntIncremental(string key, int value) {
        // Stores one more than the current stored int, counting from 0 when absent, so 4 becomes
        // 5.
        int dato = 1 + loadInt(key, 0);
        saveInt(key, dato, false);
    }

    public static int loadInt(string key, int defaultvalue = 0) {
        if (PlayerPrefs.HasKey(key)) {
            int value = defaultvalue;
            if (!int.TryParse(EncryptedPlayerPrefs.GetString(key), out value))
            {
                Debug.Log("ERROR AL LEER VARIABLE INT: " + key);
                Metricas.flurry_logErrorEncrypted(key, PlayerPrefs.GetString(key), "_parseInt", DeadHunter.version);
            }
            return (value);
        }
        return defaultvalue;
    }


    //AUTO SAVE / LOAD________________________________
    public static bool is_data_on_file_ok(string myfilecheck) {
        if (filepath == string.Empty) checkpath();
        string filename = filepath + myfilecheck;

        if (File.Exists(filename)) {
            StreamReader streamReader = new StreamReader(filename);
            string datafromfile = streamReader.ReadToEnd();

            // An empty file is treated as not valid and returns false.
            if (datafromfile.Length > 0) {
                //PASAMOS EL TRATAMIENTO A UN STRING CON ENCRYPTACIÓN
                datafromfile = Decrypt(datafromfile);
                // ErrorFile was just set by Decrypt; a failed decryption rejects the file.
                if (ErrorFile)
                {
                    streamReader.Close();
                    return false;
                }
                DatosCheck.Clear();
                DatosCheck = new Dictionary<string, string>();
                // Entries are split on '=' and each entry on ';', so "gold;10=money;5" gives two
                // pairs; pieces without exactly one ';' are skipped.
                string[] strfrmfl = datafromfile.Split(new char[] { "=" [0] });
                foreach (string rdstr in strfrmfl) {
                    string[] strvar = rdstr.Split(new Char[] { ";" [0] });
                    // Add throws when a key repeats, so each key must appear once in the file.
                    if (strvar.Length == 2)
                        DatosCheck.Add(strvar[0], strvar[1]);
                }

                //chequea que existe la llave de oro en el fichero de guardado
                streamReader.Close();
                // The file counts as valid only when it holds a gold or money key.
                return DatosCheck.ContainsKey("gold") || DatosCheck.ContainsKey("money");
            }
            streamReader.Close();
        }
        return false;
    }

    public static void load_from_file() {
    }

    public static void load_from_backupfile()
    {
        if (filepath == "") checkpath();
        string filename = filepath + myfilenamebackup;

        if (File.Exists(filename))
        {
            Debug.Log("Archivo corrupto. Recuperando backup");
            StreamReader streamReader = new StreamReader(filename);
            string data = streamReader.ReadToEnd();

            if (data.Length > 0)
            {
                //PASAMOS EL TRATAMIENTO A UN STRING CON ENCRYPTACIÓN
                data = Decrypt(data);
                // On a failed decryption Datos and fileloaded are left as they were.
                if (ErrorFile)
                {
                    streamReader.Close();
                    return;
                }
                // A new map replaces the previous contents rather than merging into them.
                Datos = new Dictionary<string, string>();
                    
                string[] strfrmfl = data.Split(new char[] { "=" [0] });
                foreach (string rdstr in strfrmfl)
                {
                    string[] strvar = rdstr.Split(new Char[] { ";" [0] });
                    if (strvar.Length == 2)
                        Datos.Add(strvar[0], strvar[1]);
                }
                streamReader.Close();
                // fileloaded is set only when the backup had content and decrypted without error.
                fileloaded = true;
            }
        }
        else {
            Debug.Log("Archivo backup no existe");
        }
    }

    public static void save_to_file() {
    }

    public static void deleteKey(string key, bool savetofile = false) {
        if (PlayerPrefs.HasKey(key)) {
            EncryptedPlayerPrefs.DeleteKey(key);
        }
    }

    public static bool exist(string key) {
        // Tests the key in PlayerPrefs directly, without reading or decrypting its value.
        return PlayerPrefs.HasKey(key);
    }
    //encript

    public static string Encrypt(string plainText)
    {
        ErrorAlEncryptar = false;
        if (!DeadHunter.SAVEDATA_ENCRYPTED)
            return plainText; //NO ESTA ENCRYPTADO, SE DEVUELVE EL STRING

        try
        {
            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

            // The key mixes the device's unique identifier into the password, so another device
            // derives a different 32-byte key and does not recover the same text.
            byte[] keyBytes = new Rfc2898DeriveBytes(SystemInfo.deviceUniqueIdentifier + passwordHash, Encoding.ASCII.GetBytes(saltKey)).GetBytes(256 / 8);

            // Zeros padding fills the last block with zero bytes, e.g. 20 bytes of text become 32
            // bytes of cipher, 44 Base64 characters; Decrypt strips them again.
            var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.Zeros };
            // The IV is the ASCII bytes of vectorKey, which must match the cipher's block size of
            // 16 bytes.
            var encryptor = symmetricKey.CreateEncryptor(keyBytes, Encoding.ASCII.GetBytes(vectorKey));

            byte[] cipherTextBytes;

            using (var memoryStream = new MemoryStream())
            {
                using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                    // FlushFinalBlock writes the padded last block before the stream's bytes are
                    // copied out.
                    cryptoStream.FlushFinalBlock();
                    cipherTextBytes = memoryStream.ToArray();
                    cryptoStream.Close();
                }
                memoryStream.Close();
            }

            return Convert.ToBase64String(cipherTextBytes);
        }
        catch (System.Exception)
        {
            Debug.Log("Error al encryptar o codigo no puede ser encryptado");
            // On failure the caller gets the plain text back and can only tell by checking
            // ErrorAlEncryptar.
            ErrorAlEncryptar = true;
            return plainText;
        }
    }

    public static string Decrypt(string encryptedText)
    {
        if (!DeadHunter.SAVEDATA_ENCRYPTED)
            return encryptedText; //NO ESTA ENCRYPTADO, SE DEVUELVE EL STRING

        ErrorFile = false;
        try
        {
            // Text that is not valid Base64 throws here and ends in the catch below.
            byte[] cipherTextBytes = Convert.FromBase64String(encryptedText);
            byte[] keyBytes = new Rfc2898DeriveBytes(SystemInfo.deviceUniqueIdentifier + passwordHash, Encoding.ASCII.GetBytes(saltKey)).GetBytes(256 / 8);
            // No padding mode is set on decrypt, since the zero bytes added by Encrypt are trimmed
            // after decoding.
            var symmetricKey = new RijndaelManaged() { Mode = CipherMode.CBC, Padding = PaddingMode.None };

            var decryptor = symmetricKey.CreateDecryptor(keyBytes, Encoding.ASCII.GetBytes(vectorKey));
            var memoryStream = new MemoryStream(cipherTextBytes);
            var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
            // Without padding removal the plain bytes are as long as the cipher bytes, so this
            // buffer fits them.
            byte[] plainTextBytes = new byte[cipherTextBytes.Length];

            int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);

            memoryStream.Close();
            cryptoStream.Close();

            // Trailing zero bytes from the padding are removed; genuine trailing null characters
            // in the text would be removed too.
            return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount).TrimEnd("\0".ToCharArray());

        }
        catch (System.Exception)
        {
            Debug.Log("Error en decryptar o codigo no puede ser decryptado");
            //CUANDO ESTO SUCEDA SIGNIFICA QUE NO SE HA PODIDO DECRYPTAR EL ARCHIVO
            ErrorFile = true;
            return encryptedText;
        }


    }

}
