/*
 * Holds one public string field per piece of game text and fills them from a language file.
 * loadLanguageData loads the text asset "languages/" plus the language name from Resources and
 * reads it as lines of key=value. For each key it uses reflection to find a public field with
 * exactly that name and assigns the rest of the line to it. Fields stay null until a file sets
 * them.
 */
using System.Reflection;
using UnityEngine;

public class TextLoader
{
    public string INFO_VERSION;
    public string INFO_PRODUCTION;
    public string INFO_DESIGN;
    public string INFO_BONUS;
    public string SELECT_LANGUAGE;
    public string EXIT_QUESTION;
    public string WORLD_MOUNTAINS;
    public string WORLD_DOCKS;
    public string WORLD_CITY;
    public string WORLD_SNOWLAND;
    public string WORLD_FOREST;
    public string WORLD_HARDCORE;
    public string WORLD_BONUS;
    public string WORLD_PREMIUM;
    public string LEVEL_PAUSED;
    public string LEVEL_COMPLETED;
    public string LEVEL_FAILED;
    public string LEVEL_WORLD_COMPLETED;
    public string SKIP_LEVEL;
    public string OBJECTIVE_CONNECT_TRAILER;
    public string OBJECTIVE_DRIVE_VEHICLE;
    public string OBJECTIVE_DESTROY_BRICK;
    public string OBJECTIVE_LOAD_ON_VEHICLE;
    public string OBJECTIVE_PLACE_OBJECT;
    public string OBJECTIVE_POUR_CEMENT;
    public string OBJECTIVE_TARMAC_ROLLING;
    public string OBJECTIVE_EXTINGUISH_FIRES;
    public string OBJECTIVE_EMPTY_BINS;
    public string OBJECTIVE_FILL_THE_HOLE;

    public void loadLanguageData(string language)
    {
        TextAsset asset = Resources.Load("languages/" + language) as TextAsset;
        foreach (string line in asset.text.Split('\n'))
        {
            int separator = line.IndexOf('=');
            // A separator above 0 skips lines with no '=' and lines with an empty key. Only the
            // first '=' splits the line, so a value may itself contain '='.
            if (separator > 0)
            {
                // Keys with no matching field are ignored. Fields with no line in the file keep
                // their earlier value.
                FieldInfo field = GetType().GetField(line.Substring(0, separator));
                if (field != null)
                {
                    // TrimEnd drops the '\r' left by CRLF line endings, e.g.
                    // "LEVEL_PAUSED=Paused\r" sets LEVEL_PAUSED to "Paused".
                    field.SetValue(this, line.Substring(separator + 1).TrimEnd('\r'));
                }
            }
        }
    }
}
