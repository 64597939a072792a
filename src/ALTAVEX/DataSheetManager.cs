/*
 * Keeps one lazily created instance; each startup replaces it with a fresh one, loads int-keyed
 * character configuration from "Data/CharacterConfig", then runs preprocessing.
 */
namespace ALTAVEX
{
    public class DataSheetManager
    {
        static DataSheetManager instance;
        public static DataSheetManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DataSheetManager();
                }
                return instance;
            }
        }

        public DataEntry<int, ALTAVEX.Config.CharacterConfig> CharacterConfig;

        public static void Dispose()
        {
            if (instance != null)
            {
                instance = null;
            }
        }

        public static void OnStartup()
        {
            // Clearing first makes the Instance getter build a new object, so a repeated startup
            // never keeps earlier loaded data.
            Dispose();

            instance = Instance;
            instance.CharacterConfig = DataEntry<int, ALTAVEX.Config.CharacterConfig>.LoadData("Data/CharacterConfig");

            // Preprocessing runs only after loading.
            instance.PreprocessConfig();
        }

        void PreprocessConfig()
        {

        }
    }
}
