/*
 * Translates UI strings by key. A static table in i18nDocument maps each key to its text per
 * language code, and a second table maps keys to delegates that build the text from a context
 * object. The usual order is to load the JSON resource document, or start with an empty one, and
 * then add the built-in entries and an optional startup entry. Translate resolves a key through
 * that document using the current language code, which is persisted to a file through
 * Services.FileIOSync. AddTranslation needs the document to exist, so one of the loading methods
 * must run first.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Tortezo.Mobile
{
    public static class i18n
    {
        /// <summary>
        /// Stays null until LoadDocumentFromAppResources or LoadGenericTranslations runs. While it
        /// is null, Translate returns keys unchanged, Dump returns null and AddTranslation would
        /// throw.
        /// </summary>
        static i18nDocument _document = null;

        /// <summary>
        /// Stays null until LoadCurrentLanguage or SetCurrentLanguage runs. It must be set before
        /// Translate reaches a static entry, because Dictionary.ContainsKey throws on a null key.
        /// </summary>
        static string _currentLanguage
        {
            get;
            set;
        }

        /// <summary>
        /// Sets the current language to the default language.
        /// </summary>
        public static void SetDefaultLanguage()
        {
            // Goes through SetCurrentLanguage, so the default is also written to the language file
            // and survives restarts.
            var defaultLanguage = Services.LanguageService.GetDefaultLanguage();
            SetCurrentLanguage(defaultLanguage);
        }

        public static void LoadCurrentLanguage()
        {
            var fileIO = Services.FileIOSync;
            // On first run no file exists, so "fr" is written and then read back. The file content
            // is used as stored, with no trimming, so surrounding whitespace would make every
            // language lookup miss.
            if (!fileIO.FileExists(Files.i18nLanguageFile))
            {
                fileIO.WriteAllText(Files.i18nLanguageFile, "fr");
            }
            _currentLanguage = fileIO.ReadAllText(Files.i18nLanguageFile);
        }

        /// <summary>
        /// Writes the file before updating the field, so a later LoadCurrentLanguage restores the
        /// same code.
        /// </summary>
        public static void SetCurrentLanguage(string language){
            var fileIO = Services.FileIOSync;
            fileIO.WriteAllText(Files.i18nLanguageFile, language);
            _currentLanguage = language;
        }

        public static string GetCurrentLanguage(){
            return _currentLanguage;
        }


        /// <summary>
        /// Returns the shared instance itself, or null before loading. Entries added through it are
        /// visible to Translate at once.
        /// </summary>
        public static i18nDocument CurrentDocument()
        {
            return _document;
        }

        /// <summary>
        /// Dumps all translations to the log.
        /// </summary>
        public static string Dump()
        {
            // Logs a warning and returns null instead of an empty table when nothing has been
            // loaded.
            if (_document == null)
            {
                Services.Logger.Log(LogLevel.Warning, "i18n is not yet initialized");
                return null;
            }
            var result = new StringBuilder();

            result.AppendLine();
            result.AppendLine("********************************************");

            // Keys
            var keys = _document.Translations
                                    .SelectMany(d => d.Value)
                                    .Select(d => d.Key)
                                    .Distinct()
                                    .ToList();

            // The keys list holds the distinct language codes taken from every entry's inner
            // dictionary, in first-seen order. For example, entries see{fr,en} and x{en,de} give
            // the header "Key : fr : en : de".
            var header = new List<string>();
            header.Add("Key");
            header.AddRange(keys);

            result.AppendLine(string.Join(" : ", header));
            // Only the static table is listed; delegate translations in TranslationsFuncs do not
            // appear.
            foreach (var translation in _document.Translations)
            {
                var values = new List<string>();
                var key = translation.Key;
                values.Add(key);
                // Missing languages become empty cells, so every row has as many columns as the
                // header. With the header above, the row for x reads "x :  : <en text> : <de
                // text>".
                foreach (var data in keys)
                {
                    string value = null;
                    if (translation.Value.ContainsKey(data))
                    {
                        value = translation.Value[data];
                    }
                    else
                    {
                        value = "";
                    }
                    values.Add(value);

                }
                result.AppendLine(string.Join(" : ", values.ToArray()));
            }

            result.AppendLine();
            result.AppendLine("********************************************");

            var output = result.ToString();
            Services.Logger.Log(LogLevel.Info, output);
            return output;
        }

        /// <summary>
        /// Loads the document
        /// </summary>
        public static void LoadDocumentFromAppResources()
        {
            // When the resource file exists, the deserialized document replaces any document
            // already held, dropping entries added earlier. When it does not, an existing document
            // is kept and an empty one is created only if none exists.
            var i18nFile = Files.AppResourcesi18nFile;

            var fileIO = Services.FileIOSync;
            // Built-in entries are added after this step without forceOverride, so keys already
            // present in the JSON keep their JSON text and only produce a warning.
            if (fileIO.FileExists(i18nFile))
            {
                _document = JsonConvert.DeserializeObject<i18nDocument>(fileIO.ReadAllText(i18nFile));
            }
            else if (_document == null)
            {
                _document = new i18nDocument();
            }

            // Load generic translations
            LoadGenericTranslations();

        }

        /// <summary>
        /// A delegate registered for the key wins over the static table, and context is passed only
        /// to that delegate. With current language "en", "see".Translate() gives "See". With "de",
        /// the key has no entry, so "see" is returned unchanged, and an unknown key also comes back
        /// as itself.
        /// </summary>
        public static string Translate(this string self, object context = null)
        {
            if (_document != null)
            {

                var result = self;
                if (_document.TranslationsFuncs.ContainsKey(self))
                {
                    result = _document.TranslationsFuncs[self].Invoke(context);
                }
                else if (_document.Translations.ContainsKey(self))
                {

                    var values = _document.Translations[self];

                    if (values.ContainsKey(_currentLanguage))
                    {
                        result = values[_currentLanguage];
                    }
                }

                return result;
            }
            return self;

        }

        /// <summary>
        /// Creates the document when missing, so it can run without LoadDocumentFromAppResources.
        /// Each built-in key that already exists is left as it is and a warning is logged.
        /// </summary>
        public static void LoadGenericTranslations()
        {
            if (_document == null)
            {
                _document = new i18nDocument();
            }



            AddTranslation("see",
                           new Dictionary<string, string>()
            {
                { "fr", "Voir" },
                { "en", "See" },
            });

            AddTranslation("accept",
                           new Dictionary<string, string>()
            {
                { "fr", "Accepter" },
                { "en", "Accept"}
            });

            AddTranslation("refuse",
                           new Dictionary<string, string>()
            {
                { "fr", "Refuser" },
                { "en", "Refuse"}
            });

            AddTranslation("push_alert_title",
                           new Dictionary<string, string>()
            {
                { "fr", "Autorisez-vous l'application à vous envoyer des notifications ?" },
                { "en", "L'application Would like to Send You Notifications"}
            });
            AddTranslation("push_alert_message",
                           new Dictionary<string, string>()
            {
                { "fr", "Les notifications peuvent inclure des alertes, de sons et des pastilles d'icônes. Vous pouvez les configurer dans les paramètres de votre téléphone" },
                { "en", "Notification may include alerts, sounds and icon badges. These can be configured in Settings"}
            });

            AddTranslation("cancel",
                           new Dictionary<string, string>()
            {
                { "fr", "Annuler" },
                { "en", "Cancel"}
            });

            AddTranslation("error_network",
                           new Dictionary<string, string>()
            {
                { "fr", "Aucune connexion Internet" },
                { "en", "No network connection"}
            });
            AddTranslation("error",
                           new Dictionary<string, string>()
            {
                { "fr", "Une erreur s'est produite" },
                { "en", "An error occured"}
            });
            AddTranslation("loading",
                           new Dictionary<string, string>()
            {
                { "fr", "Chargement en cours..." },
                { "en", "Loading..."}
            });
            AddTranslation("splashscreen_loading",
                           new Dictionary<string, string>()
            {
                { "fr", "Chargement en cours..." },
                { "en", "Loading..."}
            });

            AddTranslation("validate",
                           new Dictionary<string, string>()
            {
                { "fr", "Valider" },
                { "en", "Validate"}
            });

            AddTranslation("refine",
                           new Dictionary<string, string>()
            {
                { "fr", "Affiner" },
                { "en", "Refine"}
            });

            AddTranslation("retry",
                           new Dictionary<string, string>()
            {
                { "fr", "Réessayer" },
                { "en", "Retry"}
            });

            AddTranslation("others",
                 new Dictionary<string, string>()
            {
                { "fr", "Autres" },
                { "en", "Others"}
            });

            AddTranslation("new_notification_alert_title",
                           new Dictionary<string, string>()
            {
                { "fr", "Nouvelle notification" },
                { "en", "New notification"}
            });

            AddTranslation("ignore",
                          new Dictionary<string, string>()
            {
                { "fr", "Ignorer" },
                { "en", "Ignore"}
            });
            AddTranslation("take_photo",
                           new Dictionary<string, string>()
            {
                { "fr", "Prendre la photo" },
                { "en", "Take Photo"}
            });

            AddTranslation("switch_camera",
                           new Dictionary<string, string>()
            {
                { "fr", "Changer de caméra" },
                { "en", "Switch Camera"}
            });
            AddTranslation("refresh",
                           new Dictionary<string, string>()
            {
                { "fr", "Rafraîchir" },
                { "en", "Refresh"}
            });

            AddTranslation("select_at_least_one_criteria",
                           new Dictionary<string, string>()
            {
                { "fr", "Veuillez sélectionner au moins un critère" },
                { "en", "Please select at least one criteria"}
            });
            // The startup entry is added only when its key is non-empty and its dictionary holds
            // at least one language. It is forced, so it replaces any built-in or JSON entry with
            // the same key.
            if (!string.IsNullOrEmpty(TortezoSettings.StartupPageSettings.StartupTranslateKey) && 
                TortezoSettings.StartupPageSettings.StartupTranslate != null &&
                TortezoSettings.StartupPageSettings.StartupTranslate.Count>0)
            {
                AddTranslation(TortezoSettings.StartupPageSettings.StartupTranslateKey,
                               TortezoSettings.StartupPageSettings.StartupTranslate,
                               true);
            }

        }

        /// <summary>
        /// Without forceOverride an existing key keeps its entry and only a warning is logged. With
        /// it, the whole language dictionary is replaced, not merged: overriding {fr,en} with {fr}
        /// leaves no "en" text for that key.
        /// </summary>
        public static void AddTranslation(string key, Dictionary<string, string> value, bool forceOverride = false)
        {
            if (_document.Translations.ContainsKey(key))
            {
                if (forceOverride)
                {

                    _document.Translations.Remove(key);
                    _document.Translations.Add(key, value);
                    Services.Logger.Log(LogLevel.Info, "Overriding translation :" + key);
                }
                else
                {
                    Services.Logger.Log(LogLevel.Warning, "Translation already exists, use forceOverride :" + key);
                }
            }
            else
            {
                _document.Translations.Add(key, value);
            }
        }


        /// <summary>
        /// Keeps the same override rules for delegates, but in a separate dictionary. A key can
        /// exist in both tables, and Translate then uses the delegate.
        /// </summary>
        public static void AddTranslation(string key, Func<object, string> translateFunc, bool forceOverride = false)
        {
            if (_document.TranslationsFuncs.ContainsKey(key))
            {
                if (forceOverride)
                {

                    _document.TranslationsFuncs.Remove(key);
                    _document.TranslationsFuncs.Add(key, translateFunc);
                    Services.Logger.Log(LogLevel.Info, "Overriding translation :" + key);
                }
                else
                {
                    Services.Logger.Log(LogLevel.Warning, "Translation already exists, use forceOverride :" + key);
                }
            }
            else
            {
                _document.TranslationsFuncs.Add(key, translateFunc);
            }
        }
    }

    /// <summary>
    /// Translations maps key, then language code, then text, for example "see" then "fr" then
    /// "Voir". TranslationsFuncs maps a key to a function of a context object.
    /// </summary>
    public class i18nDocument
    {
        public List<string> Languages { get; set; }
        public Dictionary<string, Dictionary<string, string>> Translations { get; set; }

        public Dictionary<string, Func<object, string>> TranslationsFuncs { get; set; }

        /// <summary>
        /// Starts every collection empty rather than null, so ContainsKey and Add in i18n can be
        /// called on a new document without null checks.
        /// </summary>
        public i18nDocument()
        {
            Languages = new List<string>();
            Translations = new Dictionary<string, Dictionary<string, string>>();
            TranslationsFuncs = new Dictionary<string, Func<object, string>>();
        }
    }
}
