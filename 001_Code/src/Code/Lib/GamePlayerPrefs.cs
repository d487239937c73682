/*
 * Wraps Unity PlayerPrefs so that every key carries a prefix set through setKeyPre, letting
 * different prefixes keep separate values in the same store. long values are stored as decimal
 * strings because PlayerPrefs has no long type.
 */
using UnityEngine;

namespace Code.Lib{
	public class GamePlayerPrefs{
        private static string KeyPre = "";

        /// <summary>
        /// Set the prefix before reading or writing; values saved under an earlier prefix are not
        /// found under a new one.
        /// </summary>
        public static void setKeyPre(string keyPre){
            GamePlayerPrefs.KeyPre = keyPre;
        }

        static string makeKey(string key){
			// Example: prefix 12 and key coins give the stored key key_id12_coins.
			return "key_id"+KeyPre+"_"+key;
			
		}
		public static void DeleteAll(){
         	 // Clears the whole store, not just the keys under the current prefix.
         	 PlayerPrefs.DeleteAll();
        }
			
		public static string GetString(string key, string def="")
        {
            return PlayerPrefs.GetString(makeKey(key), def);
        }
		public static int GetInt(string key, int def = 0)
        {

            return PlayerPrefs.GetInt(makeKey(key), def);
        }

        public static float GetFloat(string key, float def = 0)
        {
            return PlayerPrefs.GetFloat(makeKey(key), def);
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }
		
        public static bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(makeKey(key));
        }

        public static void SetInt(string key, int val)
        {
            PlayerPrefs.SetInt(makeKey(key), val);
        }

        public static void SetFloat(string key, float val)
        {
            PlayerPrefs.SetFloat(makeKey(key), val);
        }

        public static void SetString(string key, string val)
        {
            PlayerPrefs.SetString(makeKey(key), val);
        }

        public static void DeleteKey(string key)
        {
            PlayerPrefs.DeleteKey(makeKey(key));
        }


        public static long GetLong(string key,long def)
        {
            // A stored value that is not an integer string makes long.Parse throw.
            return long.Parse(PlayerPrefs.GetString(makeKey(key), def.ToString()));
        }
        public static void SetLong(string key,long val)
        {
            PlayerPrefs.SetString(makeKey(key), val.ToString());
        }


    }

}
