/*
 * Builds replacement names for identifiers that collide with keywords and checks renamings typed
 * by the user. The token and the choice of suffix or prefix are read through TorbeLio on each
 * access, so every RenameKeyword call uses the current settings.
 */
namespace Options
{
    static class KeywordRenaming
    {
        const string TokenSettingKey = "keyword_renaming_token";
        const string DefaultToken = "_Keyword";
        const string SuffixSettingKey = "keyword_renaming_suffix";

        /// <summary>
        /// The empty check comes before IsValidIdentifier. isSameAsOriginal becomes true only for a
        /// valid name equal to originalName, which lets a caller tell that false result apart from
        /// an invalid name.
        /// </summary>
        public static bool IsValidRenaming(string newName, string originalName, out bool isSameAsOriginal)
        {
            isSameAsOriginal = false;

            if (newName.Length == 0 || !IdentifierHelper.IsValidIdentifier(newName))
            {
                return false;
            }

            if (newName == originalName)
            {
                isSameAsOriginal = true;

                return false;
            }
            else
            {
                return true;
            }
        }

        public static bool IsValidRenaming(string newName)
        {
            if (newName.Length == 0 || !IdentifierHelper.IsValidIdentifier(newName))
            {
                return false;
            }            

            return true;
        }

        public static string RenameKeyword(string identifier)
        {
            string renamed;

            if (UseSuffix) // add the suffix and drop a leading '@'
            {
                renamed = identifier + Token;

                // remove @ if the identifier was reserved:

                if (StringHelper.StartsWithChar(renamed, '@'))
                {
                    renamed = renamed.Substring(1);
                }
            }
            else // add the prefix in place of a leading '@'
            {
                if (StringHelper.StartsWithChar(identifier, '@'))
                {
                    renamed = Token + identifier.Substring(1);
                }
                else
                {
                    renamed = Token + identifier;
                }
            }

            return renamed;
        }

        public static string Token
        {
            get
            {
                return TorbeLio.GetString(TokenSettingKey, DefaultToken);
            }
            set
            {
                string token = value;

                if (token.Length == 0)
                {
                    token = DefaultToken; // the settings file uses "" as a no-setting flag, and return the default then
                }

                TorbeLio.SetString(TokenSettingKey, token);
            }
        }

        public static bool UseSuffix
        {
            // Suffix mode is the default when the setting has not been stored.
            get { return TorbeLio.GetBool(SuffixSettingKey, true); }
            set { TorbeLio.SetBool(SuffixSettingKey, value); }
        }
    }
}
