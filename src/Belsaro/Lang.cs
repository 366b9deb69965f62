/*
 * Looks up display text for the configured language and loads a keyed table the first time it is
 * needed. getLangType reads a one-line resource once and picks the LanguageType whose name matches
 * it, falling back to CN. getCsvName turns that choice into a table name, and initialize fills the
 * dictionary from that table. Every lookup runs the load lazily and returns the key itself when no
 * entry exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Belsaro
{
    public static class Lang
    {
        /// <summary>
        /// Maps each text key to its template. It stays null until initialize runs, and the lookups
        /// check for that first.
        /// </summary>
        private static Dictionary<string, string> _dic_lang = null;
        private static Dictionary<string, string> _dic_lang_ui = null;

        /// <summary>
        /// Set before the resource is parsed, so the language is resolved only once, even when no
        /// name matches and CN is kept.
        /// </summary>
        private static bool if_get_lang_type = false;
        public static LanguageType getLangType()
        {
            if (if_get_lang_type == false)
            {
                if_get_lang_type = true;
                var lang_type_text = Resources.Load(PATH_LANGUAGE_TYPE).ToString();
                // 去除回车部分
                string[] sArray = lang_type_text.Split('\r', '\n');
                if (sArray.Length > 0)
                {
                    foreach (LanguageType type in Enum.GetValues(typeof(LanguageType)))
                    {
                        // The first line must equal an enum name exactly, including case. For
                        // example, a file holding "EN" followed by a line break gives EN.
                        if (type.ToString() == sArray[0])
                        {
                            language_type_set = type; break;
                        }
                    }
                }
            }
            return language_type_set;
        }
        // 语言类型
        static LanguageType language_type_set = LanguageType.CN;
        //语言类型指定文件
        static readonly string PATH_LANGUAGE_TYPE = "LanguageType";

        private static void initialize()
        {
            _dic_lang = new Dictionary<string, string>();

            // Each row's name becomes the key. If a name repeats, the last row's value wins.
            DataTable table = CSVService.getInstance().FetchRows(getCsvName(), null);

            int nRow = table.getRowCount();
            for (int nR = 0; nR < nRow; ++nR)
            {
                DataRow row = table.getDataRow(nR);
                _dic_lang[row.getString("name")] = row.getString("value");
            }

            _dic_lang_ui = new Dictionary<string, string>();
        }

        /// <summary>
        /// Language values not listed here fall back to the Chinese table. getUICsvName below uses
        /// the same mapping for the UI tables.
        /// </summary>
        static string getCsvName()
        {
            switch (getLangType())
            {
                case LanguageType.CN:
                    return "lang/cfg_lang_cn";
                case LanguageType.EN:
                    return "lang/cfg_lang_en";
                case LanguageType.KOR:
                    return "lang/cfg_lang_kor";
                default:
                    return "lang/cfg_lang_cn";
            }
        }

        static string getUICsvName()
        {
            switch (getLangType())
            {
                case LanguageType.CN:
                    return "lang/cfg_lang_ui_cn";
                case LanguageType.EN:
                    return "lang/cfg_lang_ui_en";
                case LanguageType.KOR:
                    return "lang/cfg_lang_ui_kor";
                default:
                    return "lang/cfg_lang_ui_cn";
            }
        }

        /// <summary>
        /// 获取UI正常文字
        /// </summary>
        /// <param name="key">带有下划线的UI文字</param>
        /// <returns></returns>
        public static string GetUIStr(string key)
        {
            if (_dic_lang_ui == null)
                initialize();
            if (_dic_lang_ui.ContainsKey(key))
            {
                return _dic_lang_ui[key];
            }
            return key;
        }

        /// <summary>
        /// Uses the same test as Get's placeholder branch: a '#' followed by at least two more
        /// characters, so "#a" counts as a plain key.
        /// </summary>
        public static bool IsFormat(string key)
        {
            return key != null && key.Length > 2 && key[0] == '#';
        }

        public static string Get(string key)
        {
            if (_dic_lang == null)
                initialize();

            // A key of the form '#key,arg1,arg2' names the template before the first comma and
            // fills its {0}, {1} slots from the later parts. Commas and percent signs inside a
            // part use LangStringDecode's escapes.
            if (key.Length > 2 && key[0] == '#')
            { // 是#开头的多语言key
                var str = key.Substring(1);
                var args = str.Split(',');
                if (args == null || args.Length < 2)
                {
                    str = LangStringDecode(str);
                    if (_dic_lang.ContainsKey(str))
                    {
                        return string.Format(_dic_lang[str]);
                    }
                }
                else
                {
                    var langKey = LangStringDecode(args[0]);
                    if (_dic_lang.TryGetValue(langKey, out var value))
                    {
                        object[] formatArgs = new object[args.Length - 1];
                        for (int i = 1; i < args.Length; i++)
                        {
                            var arg = args[i];
                            // Parts of two characters or fewer are used as they are. Longer parts
                            // are decoded and, if they then start with '#', resolved recursively.
                            // For example, "#win,#gold_name,5" formats win's template with
                            // gold_name's text and "5".
                            if (arg != null && arg.Length > 2)
                            {
                                arg = LangStringDecode(arg);
                                if (arg[0] == '#')
                                {
                                    arg = Get(arg);
                                }
                            }

                            formatArgs[i - 1] = arg;
                        }

                        return string.Format(value, formatArgs);
                    }
                }
            }
            // Reached for plain keys and for '#' keys whose template was not found. In both cases
            // the whole string is looked up and returned unchanged if absent.
            if (_dic_lang.ContainsKey(key))
            {
				return _dic_lang[key];
            }
            return key;
        }

        /// <summary>
        /// Only strings that start with "%0" and are at least five characters long are decoded. %1
        /// becomes a comma, %2 becomes a percent sign, and the marker is removed, so "%0a%1b"
        /// becomes "a,b".
        /// </summary>
        public static string LangStringDecode(string source)
        {
            if (source == null || source.Length < 5 || source.StartsWith("%0") == false)
                return source;
            return source.Replace("%1", ",").Replace("%2", "%").Substring(2);
        }

        /// <summary>
        /// Replaces text in pairs instead of filling numbered slots: args[0] is replaced by
        /// args[1], args[2] by args[3], and an unpaired last argument is ignored. For example, "Hi
        /// NAME" with ("NAME", "Ann") gives "Hi Ann".
        /// </summary>
        public static string Get(string key, params object[] args)
        {
            if (_dic_lang == null)
                initialize();

            if (_dic_lang.ContainsKey(key))
            {
                string text = _dic_lang[key];

                int length = args.Length;

                for (int i = 0; i < length; i += 2)
                {
                    if (i >= length - 1)
                        break;

                    // Pairs are applied in order to the updated text, so a later pattern can match
                    // text inserted by an earlier pair.
                    text = text.Replace(args[i].ToString(), args[i + 1].ToString());
                }

                return text;
            }

            return key;
        }

        public static string Format(string key, params object[] args)
        {
            if (_dic_lang == null)
                initialize();

            if (_dic_lang.ContainsKey(key))
            {
                try
                {
                    return string.Format(_dic_lang[key], args);
                }
                catch (Exception ex)
                {
                    Debug.Log(ex.Message);
                    return key;
                }
            }

            return key;
        }
    }
}
