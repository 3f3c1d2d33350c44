/*
 * Holds every on-screen string of the mod as one row of texts per language, and hands callers the
 * text for a key in the language now in use. Language works out that language on each read: the
 * config choice first, then the game's selected language, then English. T reads Language once,
 * rebuilds its cached key-to-text table through WordsFor whenever that language differs from the
 * one the cache was built for, and then fills in the $1, $2... placeholders. WordsFor pairs each
 * entry of Keys with the entry at the same position in the language's row, taking the English
 * entry wherever the row is missing, too short or empty there. Keys and every array in Rows must
 * therefore keep the same order.
 */
using System;
using System.Collections.Generic;

namespace ClientPortals
{
    /// <summary>
    /// Every string the mod writes on screen, one row per language.
    /// The language is the one set in the mod's config, or the game's own
    /// when that is left on Auto.
    /// </summary>
    public static class Texts
    {
        /// <summary>
        /// Compared with the config value using the string inequality operator, which is ordinal
        /// and case-sensitive. Only this exact spelling means "follow the game". A value such as
        /// "auto" or "AUTO" is treated as a language name and returned as it is. It then matches no
        /// row, so every key falls back to English.
        /// </summary>
        public const string Auto = "Auto";

        /// <summary>
        /// Records which language the cached table was built for. It stays null until the first
        /// build. It can also stay null after a build if the resolved language itself was null. T
        /// compares it with the current language so that a change of config or game language
        /// rebuilds the table on the next lookup.
        /// </summary>
        private static string tableOf;
        /// <summary>
        /// Cache of key to text for the language in tableOf, filled by T from WordsFor. It is null
        /// until T first runs. On a language change it is replaced by a new dictionary rather than
        /// cleared.
        /// </summary>
        private static Dictionary<string, string> table;

        /// <summary>
        /// The language to draw text in: the config's choice unless it is
        /// Auto, else the game's selected language, else English.
        /// </summary>
        public static string Language
        {
            // Recomputed on every read with no caching of its own. A change to the config entry or
            // to the game's language therefore shows up on the very next call to T. T is what
            // notices the change and rebuilds its table.
            get
            {
                // The null-conditional access yields null when the config entry itself is null.
                // That null then counts the same as an empty choice or Auto: the code falls
                // through to the game's language.
                string chosen = Plugin.Language?.Value;
                // Both a null or empty value and the exact Auto string fall through to the game's
                // setting. Any other value wins outright, even one with no row in Rows. For
                // example, the value "Klingon" is returned here, and WordsFor then gives English
                // text for every key.
                if (!string.IsNullOrEmpty(chosen) && chosen != Auto)
                {
                    // Returned without checking it against Rows or GameLanguages. A misspelt or
                    // unknown name is therefore not rejected here. Its only effect is that
                    // WordsFor finds no row and uses English throughout.
                    return chosen;
                }
                // When the game's localization instance does not exist, its selected language
                // cannot be asked for. English is used instead, so text can still be drawn.
                if (Localization.m_instance == null)
                {
                    // This literal must match the English key in Rows exactly. WordsFor also
                    // relies on that key as the fallback row for every language.
                    return "English";
                }
                // Whatever name the game reports is used as given. If it has no entry in Rows,
                // WordsFor falls back to English for every key; "Abenaki" is one example, since it
                // is in GameLanguages but has no row. If the name were null, WordsFor would still
                // cope because it replaces null with an empty string before the lookup.
                return Localization.m_instance.GetSelectedLanguage();
            }
        }

        /// <summary>
        /// The text for a key in the current language, with $1, $2... replaced
        /// by the given words. An unknown key comes back as it is.
        /// </summary>
        public static string T(string key, params string[] words)
        {
            // Read once per call, so the cache check and the value stored in tableOf always refer
            // to the same language. Reading the property twice could mix two answers if the config
            // changed between the reads.
            string language = Language;
            // Filled by TryGetValue below. Once found, it is rewritten in place as each
            // placeholder is replaced.
            string text;
            // The null test is what forces the first build even when the resolved language is null
            // and tableOf is still null. In that case the two would compare equal, and without the
            // test the lookup below would run on a null table. After the first build, the table is
            // only rebuilt when the resolved language differs from the one last built, by ordinal
            // string comparison.
            if (table == null || tableOf != language)
            {
                // A new dictionary with the default ordinal, case-sensitive comparer. A lookup for
                // "Title" therefore does not find "title" and comes back unchanged.
                table = new Dictionary<string, string>();
                // WordsFor is an iterator, so its work, including reading the English row and the
                // language row, happens here as the loop pulls each pair. The pairs arrive in Keys
                // order.
                foreach (KeyValuePair<string, string> entry in WordsFor(language))
                {
                    // The indexer is used rather than Add, so a key appearing twice in Keys does
                    // not throw. The later position simply overwrites the earlier one.
                    table[entry.Key] = entry.Value;
                }
                // Written only after the loop has finished. If building stops with an exception,
                // the language is not recorded as cached, and the next call builds again instead
                // of trusting a half-filled table.
                tableOf = language;
            }
            // Dictionary lookup by exact key. A null key makes TryGetValue throw
            // ArgumentNullException instead of falling into the unknown-key branch.
            if (!table.TryGetValue(key, out text))
            {
                // An unknown key is returned as it is, with no placeholder replacement, because
                // the words are never applied on this path. For example, T("titel", "x") returns
                // "titel". A missing key therefore shows up on screen as the raw key rather than
                // as an empty string.
                return key;
            }
            // With no words, params gives an empty array and the loop does nothing. Placeholders
            // then stay visible, so T("known") gives "Known portals: $1". If a caller passes a
            // null array explicitly, reading Length throws a NullReferenceException.
            for (int i = 0; i < words.Length; i++)
            {
                // Plain textual replacement, done in order from $1 upward, with every occurrence
                // of a placeholder replaced. Example: T("from", "Oslo") in English turns "From:
                // $1" into "From: Oslo". Because the match is plain text, with ten or more words
                // the $1 pass also rewrites the start of "$10". Text put in by an earlier word can
                // also be hit by a later placeholder. A null word removes its placeholder, since
                // string.Replace treats a null new value as empty. Extra words with no placeholder
                // are ignored.
                text = text.Replace("$" + (i + 1), words[i]);
            }
            // The result is the translated text with each supplied word put in place. Placeholders
            // beyond the number of words given stay in the text as they are.
            return text;
        }

        /// <summary>
        /// Every key with its text in the given language; a string the row
        /// leaves out or leaves empty is taken from English.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> WordsFor(string language)
        {
            // The English row is read on the first enumeration. Indexing this dictionary throws
            // KeyNotFoundException if the key is absent. The loop below indexes english[i] for
            // every key, so this row must hold at least as many entries as Keys, or an
            // IndexOutOfRangeException follows.
            string[] english = Rows["English"];
            // Stays null when the language has no row. Null then means "use English for every
            // key".
            string[] row;
            // Dictionary.TryGetValue throws on a null key, so a null language is swapped for the
            // empty string. The empty string is not a key, so row is left null. The match is
            // case-sensitive: "german" finds no row and yields all English.
            Rows.TryGetValue(language ?? "", out row);
            // The length of Keys drives the loop, not the length of any row. A row longer than
            // Keys has its extra entries ignored, and a shorter row is handled entry by entry in
            // the test below.
            for (int i = 0; i < Keys.Length; i++)
            {
                // The row's entry is used only when the row exists, reaches this position, and
                // holds a non-empty string. Otherwise the English entry at the same position is
                // used. For example, a row that stops before the last five keys gets English for
                // those five. A row entry of "" also gets English. A single space is not empty and
                // is shown as a space.
                string text = row != null && i < row.Length && !string.IsNullOrEmpty(row[i]) ? row[i] : english[i];
                // Each pair is produced lazily and in Keys order, tying a key to the text at the
                // same position. A key listed twice yields two pairs, and T keeps the later one.
                yield return new KeyValuePair<string, string>(Keys[i], text);
            }
        }

        /// <summary>
        /// The game's own language list.
        /// </summary>
        public static readonly string[] GameLanguages =
        {
            "English",
            "Swedish",
            "French",
            "Italian",
            "German",
            "Spanish",
            "Russian",
            "Romanian",
            "Bulgarian",
            "Macedonian",
            "Finnish",
            "Danish",
            "Norwegian",
            "Icelandic",
            "Turkish",
            "Lithuanian",
            "Czech",
            "Hungarian",
            "Slovak",
            "Polish",
            "Dutch",
            "Portuguese_European",
            "Portuguese_Brazilian",
            "Chinese",
            "Chinese_Trad",
            "Japanese",
            "Korean",
            "Hindi",
            "Thai",
            "Abenaki",
            "Croatian",
            "Georgian",
            "Greek",
            "Serbian",
            "Ukrainian",
            "Latvian",
        };

        /// <summary>
        /// The keys, in an order that stays put: rows translate them by
        /// position, so a new string is added at the end of this list and of
        /// every row, never between two of them.
        /// </summary>
        public static readonly string[] Keys =
        {
            "title",
            "from",
            "search",
            "tab_all",
            "tab_favorites",
            "sort_name",
            "map_view",
            "list_view",
            "close",
            "known",
            "hidden",
            "learn_more",
            "travel",
            "favorite",
            "tabs",
            "select",
            "next",
            "cancel",
            "travel_to",
            "unnamed",
            "empty_none",
            "empty_hidden",
            "empty_favorites",
            "empty_search",
            "new",
            "gone",
            "missing",
            "table_learned",
            "table_recorded",
            "table_count",
            "map_hint",
            "click",
            "right_click",
            "sort_nearest",
            "sort_farthest",
            "tab_ignored",
            "ignore",
            "empty_ignored",
            "ignored",
            "rename_both",
            "rename_failed",
            "rename",
            "rename_unreachable",

            // Additions, kept at the end because rows translate by position.
            "only_portals",
            "middle_click",
            "ignored_unnamed",
            "portal_names",
            "returned",
        };

        /// <summary>
        /// Every language the mod translates into, in the same order as
        /// Keys. A language a row leaves out falls back on English.
        /// </summary>
        public static readonly Dictionary<string, string[]> Rows =
            new Dictionary<string, string[]>
            {
                {
                    "English", new[]
                    {
                        "Portals",                                 // title
                        "From: $1",                                // from
                        "Search...",                               // search
                        "All",                                     // tab_all
                        "Favorites",                               // tab_favorites
                        "Sort: name",                              // sort_name
                        "Map view",                                // map_view
                        "List view",                               // list_view
                        "Close",                                   // close
                        "Known portals: $1",                       // known
                        "Hidden nearby: $1",                       // hidden
                        "Learn more by exploring or at a cartography table", // learn_more
                        "Travel",                                  // travel
                        "Favorite",                                // favorite
                        "Tabs",                                    // tabs
                        "Select",                                  // select
                        "Next portal",                             // next
                        "Cancel",                                  // cancel
                        "Travel to...",                            // travel_to
                        "Unnamed portal",                          // unnamed
                        "You don't know any other portal yet. Visit portals or read a cartography table.", // empty_none
                        "All the portals you know are nearby (hidden).", // empty_hidden
                        "No favorite portals yet.",                // empty_favorites
                        "No portal matches the search.",           // empty_search
                        "New portal: $1",                          // new
                        "Portal $1 is gone. Removed from your list.", // gone
                        "There is no portal here anymore. Removed from your list.", // missing
                        "Portals learned from the table: $1",      // table_learned
                        "New portals recorded on the table: $1",   // table_recorded
                        "Portals recorded: $1",                    // table_count
                        "Choose a portal on the map",              // map_hint
                        "Click",                                   // click
                        "Right-click",                             // right_click
                        "Sort: nearest",                           // sort_nearest
                        "Sort: farthest",                          // sort_farthest
                        "Ignored",                                 // tab_ignored
                        "Ignore",                                  // ignore
                        "No ignored portals.",                     // empty_ignored
                        "$1 is ignored. It is on the Ignored tab.", // ignored
                        "Rename both ends",                        // rename_both
                        "The other portal is out of reach: only this one was renamed.", // rename_failed
                        "Rename",                                  // rename
                        "This portal is out of reach: visit it to rename it.", // rename_unreachable
                        "Only portals",                            // only_portals
                        "Middle-click",                            // middle_click
                        "Unnamed portals are ignored. They are on the Ignored tab.", // ignored_unnamed
                        "Portal names",                            // portal_names
                        "Portal $1 is gone, so you are back where you started. Removed from your list.", // returned
                    }
                },
                {
                    "Russian", new[]
                    {
                        "Порталы",                                 // title
                        "Отсюда: $1",                              // from
                        "Поиск...",                                // search
                        "Все",                                     // tab_all
                        "Избранное",                               // tab_favorites
                        "Сортировка: имя",                         // sort_name
                        "Карта",                                   // map_view
                        "Список",                                  // list_view
                        "Закрыть",                                 // close
                        "Известно порталов: $1",                   // known
                        "Скрыто рядом: $1",                        // hidden
                        "Узнавайте новые, исследуя мир или у картографического стола", // learn_more
                        "Перейти",                                 // travel
                        "В избранное",                             // favorite
                        "Вкладки",                                 // tabs
                        "Выбор",                                   // select
                        "Следующий портал",                        // next
                        "Отмена",                                  // cancel
                        "Переместиться в...",                      // travel_to
                        "Портал без имени",                        // unnamed
                        "Вы пока не знаете других порталов. Посетите порталы или изучите картографический стол.", // empty_none
                        "Все известные вам порталы находятся рядом (скрыты).", // empty_hidden
                        "Избранных порталов пока нет.",            // empty_favorites
                        "Нет порталов, подходящих под поиск.",     // empty_search
                        "Новый портал: $1",                        // new
                        "Портал $1 исчез. Удалён из списка.",      // gone
                        "Здесь больше нет портала. Удалён из списка.", // missing
                        "Порталов узнано со стола: $1",            // table_learned
                        "Новых порталов записано на стол: $1",     // table_recorded
                        "Записано порталов: $1",                   // table_count
                        "Выберите портал на карте",                // map_hint
                        "Клик",                                    // click
                        "Правый клик",                             // right_click
                        "Сортировка: ближние",                     // sort_nearest
                        "Сортировка: дальние",                     // sort_farthest
                        "Скрытые",                                 // tab_ignored
                        "Скрыть",                                  // ignore
                        "Скрытых порталов нет.",                   // empty_ignored
                        "$1 скрыт. Он на вкладке «Скрытые».",      // ignored
                        "Переименовать пару",                      // rename_both
                        "Второй портал вне досягаемости: переименован только этот.", // rename_failed
                        "Переименовать",                           // rename
                        "Портал вне досягаемости: посетите его, чтобы переименовать.", // rename_unreachable
                        "Только порталы",                          // only_portals
                        "Средний клик",                            // middle_click
                        "Порталы без имени скрыты. Они на вкладке «Скрытые».", // ignored_unnamed
                        "Названия порталов",                       // portal_names
                        "Портал $1 исчез, поэтому вы вернулись обратно. Удалён из списка.", // returned
                    }
                },
                {
                    "Ukrainian", new[]
                    {
                        "Портали",                                 // title
                        "Звідси: $1",                              // from
                        "Пошук...",                                // search
                        "Усі",                                     // tab_all
                        "Обране",                                  // tab_favorites
                        "Сортування: назва",                       // sort_name
                        "Мапа",                                    // map_view
                        "Список",                                  // list_view
                        "Закрити",                                 // close
                        "Відомо порталів: $1",                     // known
                        "Приховано поруч: $1",                     // hidden
                        "Дізнавайтеся більше, досліджуючи світ або біля картографічного столу", // learn_more
                        "Перейти",                                 // travel
                        "До обраного",                             // favorite
                        "Вкладки",                                 // tabs
                        "Вибір",                                   // select
                        "Наступний портал",                        // next
                        "Скасувати",                               // cancel
                        "Переміститися до...",                     // travel_to
                        "Портал без назви",                        // unnamed
                        "Ви ще не знаєте інших порталів. Відвідайте портали або прочитайте картографічний стіл.", // empty_none
                        "Усі відомі вам портали поруч (приховані).", // empty_hidden
                        "Обраних порталів поки немає.",            // empty_favorites
                        "Жоден портал не відповідає пошуку.",      // empty_search
                        "Новий портал: $1",                        // new
                        "Портал $1 зник. Вилучено зі списку.",     // gone
                        "Тут більше немає порталу. Вилучено зі списку.", // missing
                        "Порталів дізнано зі столу: $1",           // table_learned
                        "Нових порталів записано на стіл: $1",     // table_recorded
                        "Записано порталів: $1",                   // table_count
                        "Виберіть портал на мапі",                 // map_hint
                        "Клік",                                    // click
                        "Правий клік",                             // right_click
                        "Сортування: ближчі",                      // sort_nearest
                        "Сортування: дальші",                      // sort_farthest
                        "Приховані",                               // tab_ignored
                        "Приховати",                               // ignore
                        "Прихованих порталів немає.",              // empty_ignored
                        "$1 приховано. Він на вкладці «Приховані».", // ignored
                        "Перейменувати пару",                      // rename_both
                        "Другий портал поза досяжністю: перейменовано лише цей.", // rename_failed
                        "Перейменувати",                           // rename
                        "Портал поза досяжністю: відвідайте його, щоб перейменувати.", // rename_unreachable
                        "Лише портали",                            // only_portals
                        "Середній клік",                           // middle_click
                        "Портали без назви приховано. Вони на вкладці «Приховані».", // ignored_unnamed
                        "Назви порталів",                          // portal_names
                        "Портал $1 зник, тому ви повернулися назад. Вилучено зі списку.", // returned
                    }
                },
                {
                    "Bulgarian", new[]
                    {
                        "Портали",                                 // title
                        "Оттук: $1",                               // from
                        "Търсене...",                              // search
                        "Всички",                                  // tab_all
                        "Любими",                                  // tab_favorites
                        "Подреждане: име",                         // sort_name
                        "Карта",                                   // map_view
                        "Списък",                                  // list_view
                        "Затвори",                                 // close
                        "Известни портали: $1",                    // known
                        "Скрити наблизо: $1",                      // hidden
                        "Откривайте още, като изследвате или на картографската маса", // learn_more
                        "Пътувай",                                 // travel
                        "Любим",                                   // favorite
                        "Раздели",                                 // tabs
                        "Избор",                                   // select
                        "Следващ портал",                          // next
                        "Отказ",                                   // cancel
                        "Пътувай до...",                           // travel_to
                        "Портал без име",                          // unnamed
                        "Все още не познавате други портали. Посетете портали или прочетете картографска маса.", // empty_none
                        "Всички портали, които познавате, са наблизо (скрити).", // empty_hidden
                        "Все още няма любими портали.",           // empty_favorites
                        "Няма портал, отговарящ на търсенето.",    // empty_search
                        "Нов портал: $1",                          // new
                        "Порталът $1 е изчезнал. Премахнат от списъка.", // gone
                        "Тук вече няма портал. Премахнат от списъка.", // missing
                        "Научени портали от масата: $1",           // table_learned
                        "Нови портали, записани на масата: $1",    // table_recorded
                        "Записани портали: $1",                    // table_count
                        "Изберете портал на картата",              // map_hint
                        "Клик",                                    // click
                        "Десен клик",                              // right_click
                        "Подреждане: най-близки",                  // sort_nearest
                        "Подреждане: най-далечни",                 // sort_farthest
                        "Игнорирани",                              // tab_ignored
                        "Игнорирай",                               // ignore
                        "Няма игнорирани портали.",                // empty_ignored
                        "$1 е игнориран. Ще го намерите в раздела „Игнорирани“.", // ignored
                        "Преименувай двойката",                   // rename_both
                        "Другият портал е недостъпен: преименуван е само този.", // rename_failed
                        "Преименувай",                             // rename
                        "Порталът е недостъпен: посетете го, за да го преименувате.", // rename_unreachable
                        "Само портали",                            // only_portals
                        "Среден клик",                             // middle_click
                        "Порталите без име са игнорирани. Ще ги намерите в раздела „Игнорирани“.", // ignored_unnamed
                        "Имена на порталите",                      // portal_names
                        "Порталът $1 е изчезнал, затова се върнахте обратно. Премахнат от списъка.", // returned
                    }
                },
                {
                    "Macedonian", new[]
                    {
                        "Портали",                                 // title
                        "Од тука: $1",                             // from
                        "Пребарување...",                          // search
                        "Сите",                                    // tab_all
                        "Омилени",                                 // tab_favorites
                        "Подредување: име",                        // sort_name
                        "Мапа",                                    // map_view
                        "Список",                                  // list_view
                        "Затвори",                                 // close
                        "Познати портали: $1",                     // known
                        "Скриени во близина: $1",                  // hidden
                        "Откријте повеќе со истражување или на картографската маса", // learn_more
                        "Патувај",                                 // travel
                        "Омилен",                                  // favorite
                        "Јазичиња",                                // tabs
                        "Избор",                                   // select
                        "Следен портал",                           // next
                        "Откажи",                                  // cancel
                        "Патувај до...",                           // travel_to
                        "Портал без име",                          // unnamed
                        "Сè уште не знаете друг портал. Посетете портали или прочитајте картографска маса.", // empty_none
                        "Сите портали што ги знаете се во близина (скриени).", // empty_hidden
                        "Сè уште нема омилени портали.",           // empty_favorites
                        "Ниту еден портал не одговара на пребарувањето.", // empty_search
                        "Нов портал: $1",                          // new
                        "Порталот $1 исчезна. Отстранет од списокот.", // gone
                        "Тука веќе нема портал. Отстранет од списокот.", // missing
                        "Научени портали од масата: $1",           // table_learned
                        "Нови портали запишани на масата: $1",     // table_recorded
                        "Запишани портали: $1",                    // table_count
                        "Изберете портал на мапата",               // map_hint
                        "Клик",                                    // click
                        "Десен клик",                              // right_click
                        "Подредување: најблиски",                  // sort_nearest
                        "Подредување: најдалечни",                 // sort_farthest
                        "Игнорирани",                              // tab_ignored
                        "Игнорирај",                               // ignore
                        "Нема игнорирани портали.",                // empty_ignored
                        "$1 е игнориран. Ќе го најдете во јазичето „Игнорирани“.", // ignored
                        "Преименувај го парот",                    // rename_both
                        "Другиот портал е недостапен: преименуван е само овој.", // rename_failed
                        "Преименувај",                             // rename
                        "Порталот е недостапен: посетете го за да го преименувате.", // rename_unreachable
                        "Само портали",                            // only_portals
                        "Среден клик",                             // middle_click
                        "Порталите без име се игнорирани. Ќе ги најдете во јазичето „Игнорирани“.", // ignored_unnamed
                        "Имиња на порталите",                      // portal_names
                        "Порталот $1 исчезна, затоа се вративте назад. Отстранет од списокот.", // returned
                    }
                },
                {
                    "Serbian", new[]
                    {
                        "Портали",                                 // title
                        "Одавде: $1",                              // from
                        "Претрага...",                             // search
                        "Сви",                                     // tab_all
                        "Омиљени",                                 // tab_favorites
                        "Сортирање: назив",                        // sort_name
                        "Мапа",                                    // map_view
                        "Листа",                                   // list_view
                        "Затвори",                                 // close
                        "Познатих портала: $1",                    // known
                        "Скривено у близини: $1",                  // hidden
                        "Откријте још истраживањем или за картографским столом", // learn_more
                        "Путуј",                                   // travel
                        "Омиљени",                                 // favorite
                        "Картице",                                 // tabs
                        "Избор",                                   // select
                        "Следећи портал",                          // next
                        "Откажи",                                  // cancel
                        "Путуј до...",                             // travel_to
                        "Портал без назива",                       // unnamed
                        "Још не знате ниједан други портал. Посетите портале или прочитајте картографски сто.", // empty_none
                        "Сви портали које знате су у близини (скривени).", // empty_hidden
                        "Још нема омиљених портала.",              // empty_favorites
                        "Ниједан портал не одговара претрази.",    // empty_search
                        "Нови портал: $1",                         // new
                        "Портал $1 је нестао. Уклоњен са листе.",  // gone
                        "Овде више нема портала. Уклоњен са листе.", // missing
                        "Портала научено са стола: $1",            // table_learned
                        "Нових портала записано на сто: $1",       // table_recorded
                        "Записано портала: $1",                    // table_count
                        "Изаберите портал на мапи",                // map_hint
                        "Клик",                                    // click
                        "Десни клик",                              // right_click
                        "Сортирање: најближи",                     // sort_nearest
                        "Сортирање: најдаљи",                      // sort_farthest
                        "Игнорисани",                              // tab_ignored
                        "Игнориши",                                // ignore
                        "Нема игнорисаних портала.",               // empty_ignored
                        "$1 је игнорисан. Налази се на картици „Игнорисани“.", // ignored
                        "Преименуј пар",                           // rename_both
                        "Други портал је ван домета: преименован је само овај.", // rename_failed
                        "Преименуј",                               // rename
                        "Портал је ван домашаја: посетите га да бисте га преименовали.", // rename_unreachable
                        "Само портали",                            // only_portals
                        "Средњи клик",                             // middle_click
                        "Портали без назива се игноришу. Налазе се на картици „Игнорисани“.", // ignored_unnamed
                        "Имена портала",                           // portal_names
                        "Портал $1 је нестао, па сте враћени назад. Уклоњен са листе.", // returned
                    }
                },
                {
                    "Croatian", new[]
                    {
                        "Portali",                                 // title
                        "Odavde: $1",                              // from
                        "Pretraži...",                             // search
                        "Svi",                                     // tab_all
                        "Omiljeni",                                // tab_favorites
                        "Poredak: naziv",                          // sort_name
                        "Karta",                                   // map_view
                        "Popis",                                   // list_view
                        "Zatvori",                                 // close
                        "Poznatih portala: $1",                    // known
                        "Skriveno u blizini: $1",                  // hidden
                        "Otkrijte više istraživanjem ili za kartografskim stolom", // learn_more
                        "Putuj",                                   // travel
                        "Omiljeni",                                // favorite
                        "Kartice",                                 // tabs
                        "Odabir",                                  // select
                        "Sljedeći portal",                         // next
                        "Odustani",                                // cancel
                        "Putuj do...",                             // travel_to
                        "Portal bez naziva",                       // unnamed
                        "Još ne znate nijedan drugi portal. Posjetite portale ili pročitajte kartografski stol.", // empty_none
                        "Svi portali koje znate su u blizini (skriveni).", // empty_hidden
                        "Još nema omiljenih portala.",             // empty_favorites
                        "Nijedan portal ne odgovara pretrazi.",    // empty_search
                        "Novi portal: $1",                         // new
                        "Portal $1 je nestao. Uklonjen s popisa.", // gone
                        "Ovdje više nema portala. Uklonjen s popisa.", // missing
                        "Portala naučeno sa stola: $1",            // table_learned
                        "Novih portala zapisano na stol: $1",      // table_recorded
                        "Zapisano portala: $1",                    // table_count
                        "Odaberite portal na karti",               // map_hint
                        "Klik",                                    // click
                        "Desni klik",                              // right_click
                        "Poredak: najbliži",                       // sort_nearest
                        "Poredak: najdalji",                       // sort_farthest
                        "Zanemareni",                              // tab_ignored
                        "Zanemari",                                // ignore
                        "Nema zanemarenih portala.",               // empty_ignored
                        "$1 je zanemaren. Nalazi se na kartici „Zanemareni”.", // ignored
                        "Preimenuj par",                           // rename_both
                        "Drugi portal je izvan dosega: preimenovan je samo ovaj.", // rename_failed
                        "Preimenuj",                               // rename
                        "Portal je izvan dosega: posjetite ga da biste ga preimenovali.", // rename_unreachable
                        "Samo portali",                            // only_portals
                        "Srednji klik",                            // middle_click
                        "Portali bez imena se zanemaruju. Nalaze se na kartici „Zanemareni”.", // ignored_unnamed
                        "Imena portala",                           // portal_names
                        "Portal $1 je nestao, pa ste vraćeni natrag. Uklonjen s popisa.", // returned
                    }
                },
                {
                    "Polish", new[]
                    {
                        "Portale",                                 // title
                        "Stąd: $1",                                // from
                        "Szukaj...",                               // search
                        "Wszystkie",                               // tab_all
                        "Ulubione",                                // tab_favorites
                        "Sortuj: nazwa",                           // sort_name
                        "Mapa",                                    // map_view
                        "Lista",                                   // list_view
                        "Zamknij",                                 // close
                        "Znane portale: $1",                       // known
                        "Ukryte w pobliżu: $1",                    // hidden
                        "Poznawaj kolejne, eksplorując świat lub przy stole kartograficznym", // learn_more
                        "Podróżuj",                                // travel
                        "Ulubiony",                                // favorite
                        "Karty",                                   // tabs
                        "Wybór",                                   // select
                        "Następny portal",                         // next
                        "Anuluj",                                  // cancel
                        "Podróżuj do...",                          // travel_to
                        "Portal bez nazwy",                        // unnamed
                        "Nie znasz jeszcze innych portali. Odwiedzaj portale lub odczytaj stół kartograficzny.", // empty_none
                        "Wszystkie znane ci portale są w pobliżu (ukryte).", // empty_hidden
                        "Nie masz jeszcze ulubionych portali.",    // empty_favorites
                        "Żaden portal nie pasuje do wyszukiwania.", // empty_search
                        "Nowy portal: $1",                         // new
                        "Portal $1 zniknął. Usunięto z listy.",    // gone
                        "Nie ma tu już portalu. Usunięto z listy.", // missing
                        "Portale poznane ze stołu: $1",            // table_learned
                        "Nowe portale zapisane na stole: $1",      // table_recorded
                        "Zapisane portale: $1",                    // table_count
                        "Wybierz portal na mapie",                 // map_hint
                        "Kliknięcie",                              // click
                        "Prawy klik",                              // right_click
                        "Sortuj: najbliższe",                      // sort_nearest
                        "Sortuj: najdalsze",                       // sort_farthest
                        "Ignorowane",                              // tab_ignored
                        "Ignoruj",                                 // ignore
                        "Brak ignorowanych portali.",              // empty_ignored
                        "$1 jest ignorowany. Znajdziesz go w zakładce Ignorowane.", // ignored
                        "Zmień nazwę obu",                         // rename_both
                        "Drugi portal jest poza zasięgiem: zmieniono nazwę tylko tego.", // rename_failed
                        "Zmień nazwę",                             // rename
                        "Portal jest poza zasięgiem: odwiedź go, aby zmienić jego nazwę.", // rename_unreachable
                        "Tylko portale",                           // only_portals
                        "Środkowy klik",                           // middle_click
                        "Portale bez nazwy są ignorowane. Znajdziesz je na karcie „Ignorowane”.", // ignored_unnamed
                        "Nazwy portali",                           // portal_names
                        "Portal $1 zniknął: powrót do punktu wyjścia. Usunięto z listy.", // returned
                    }
                },
                {
                    "Czech", new[]
                    {
                        "Portály",                                 // title
                        "Odsud: $1",                               // from
                        "Hledat...",                               // search
                        "Vše",                                     // tab_all
                        "Oblíbené",                                // tab_favorites
                        "Řadit: název",                            // sort_name
                        "Mapa",                                    // map_view
                        "Seznam",                                  // list_view
                        "Zavřít",                                  // close
                        "Známé portály: $1",                       // known
                        "Skryté poblíž: $1",                       // hidden
                        "Další poznáte průzkumem nebo u kartografického stolu", // learn_more
                        "Cestovat",                                // travel
                        "Oblíbený",                                // favorite
                        "Karty",                                   // tabs
                        "Výběr",                                   // select
                        "Další portál",                            // next
                        "Zrušit",                                  // cancel
                        "Cestovat do...",                          // travel_to
                        "Portál bez názvu",                        // unnamed
                        "Zatím neznáte žádný jiný portál. Navštivte portály nebo si přečtěte kartografický stůl.", // empty_none
                        "Všechny portály, které znáte, jsou poblíž (skryté).", // empty_hidden
                        "Zatím nemáte oblíbené portály.",          // empty_favorites
                        "Hledání neodpovídá žádný portál.",        // empty_search
                        "Nový portál: $1",                         // new
                        "Portál $1 zmizel. Odebrán ze seznamu.",   // gone
                        "Tady už žádný portál není. Odebrán ze seznamu.", // missing
                        "Portály poznané ze stolu: $1",            // table_learned
                        "Nové portály zapsané na stůl: $1",        // table_recorded
                        "Zapsané portály: $1",                     // table_count
                        "Vyberte portál na mapě",                  // map_hint
                        "Kliknutí",                                // click
                        "Pravé kliknutí",                          // right_click
                        "Řadit: nejbližší",                        // sort_nearest
                        "Řadit: nejvzdálenější",                   // sort_farthest
                        "Ignorované",                              // tab_ignored
                        "Ignorovat",                               // ignore
                        "Žádné ignorované portály.",               // empty_ignored
                        "$1 je ignorován. Najdete ho na kartě Ignorované.", // ignored
                        "Přejmenovat oba",                         // rename_both
                        "Druhý portál je mimo dosah: přejmenován byl jen tento.", // rename_failed
                        "Přejmenovat",                             // rename
                        "Portál je mimo dosah: navštivte ho, abyste ho mohli přejmenovat.", // rename_unreachable
                        "Jen portály",                             // only_portals
                        "Prostřední klik",                         // middle_click
                        "Portály bez názvu jsou ignorovány. Najdete je na kartě „Ignorované“.", // ignored_unnamed
                        "Názvy portálů",                           // portal_names
                        "Portál $1 zmizel: návrat na výchozí místo. Odebrán ze seznamu.", // returned
                    }
                },
                {
                    "Slovak", new[]
                    {
                        "Portály",                                 // title
                        "Odtiaľto: $1",                            // from
                        "Hľadať...",                               // search
                        "Všetky",                                  // tab_all
                        "Obľúbené",                                // tab_favorites
                        "Zoradiť: názov",                          // sort_name
                        "Mapa",                                    // map_view
                        "Zoznam",                                  // list_view
                        "Zavrieť",                                 // close
                        "Známe portály: $1",                       // known
                        "Skryté nablízku: $1",                     // hidden
                        "Ďalšie spoznáte prieskumom alebo pri kartografickom stole", // learn_more
                        "Cestovať",                                // travel
                        "Obľúbený",                                // favorite
                        "Karty",                                   // tabs
                        "Výber",                                   // select
                        "Ďalší portál",                            // next
                        "Zrušiť",                                  // cancel
                        "Cestovať do...",                          // travel_to
                        "Portál bez názvu",                        // unnamed
                        "Zatiaľ nepoznáte žiadny iný portál. Navštívte portály alebo si prečítajte kartografický stôl.", // empty_none
                        "Všetky portály, ktoré poznáte, sú nablízku (skryté).", // empty_hidden
                        "Zatiaľ nemáte obľúbené portály.",         // empty_favorites
                        "Vyhľadávaniu nezodpovedá žiadny portál.", // empty_search
                        "Nový portál: $1",                         // new
                        "Portál $1 zmizol. Odstránený zo zoznamu.", // gone
                        "Už tu nie je žiadny portál. Odstránený zo zoznamu.", // missing
                        "Portály spoznané zo stola: $1",           // table_learned
                        "Nové portály zapísané na stôl: $1",       // table_recorded
                        "Zapísané portály: $1",                    // table_count
                        "Vyberte portál na mape",                  // map_hint
                        "Kliknutie",                               // click
                        "Pravé kliknutie",                         // right_click
                        "Zoradiť: najbližšie",                     // sort_nearest
                        "Zoradiť: najvzdialenejšie",               // sort_farthest
                        "Ignorované",                              // tab_ignored
                        "Ignorovať",                               // ignore
                        "Žiadne ignorované portály.",              // empty_ignored
                        "$1 je ignorovaný. Nájdete ho na karte Ignorované.", // ignored
                        "Premenovať oba",                          // rename_both
                        "Druhý portál je mimo dosahu: premenovaný bol len tento.", // rename_failed
                        "Premenovať",                              // rename
                        "Portál je mimo dosahu: navštívte ho, aby ste ho mohli premenovať.", // rename_unreachable
                        "Len portály",                             // only_portals
                        "Stredný klik",                            // middle_click
                        "Portály bez názvu sú ignorované. Nájdete ich na karte „Ignorované“.", // ignored_unnamed
                        "Názvy portálov",                          // portal_names
                        "Portál $1 zmizol: návrat na východiskové miesto. Odstránený zo zoznamu.", // returned
                    }
                },
                {
                    "German", new[]
                    {
                        "Portale",                                 // title
                        "Von: $1",                                 // from
                        "Suchen...",                               // search
                        "Alle",                                    // tab_all
                        "Favoriten",                               // tab_favorites
                        "Sortieren: Name",                         // sort_name
                        "Karte",                                   // map_view
                        "Liste",                                   // list_view
                        "Schließen",                               // close
                        "Bekannte Portale: $1",                    // known
                        "In der Nähe ausgeblendet: $1",            // hidden
                        "Entdecke weitere beim Erkunden oder am Kartentisch", // learn_more
                        "Reisen",                                  // travel
                        "Favorit",                                 // favorite
                        "Reiter",                                  // tabs
                        "Auswählen",                               // select
                        "Nächstes Portal",                         // next
                        "Abbrechen",                               // cancel
                        "Reisen nach...",                          // travel_to
                        "Unbenanntes Portal",                      // unnamed
                        "Du kennst noch kein anderes Portal. Besuche Portale oder lies einen Kartentisch.", // empty_none
                        "Alle Portale, die du kennst, sind in der Nähe (ausgeblendet).", // empty_hidden
                        "Noch keine Lieblingsportale.",            // empty_favorites
                        "Kein Portal passt zur Suche.",            // empty_search
                        "Neues Portal: $1",                        // new
                        "Portal $1 ist verschwunden. Aus deiner Liste entfernt.", // gone
                        "Hier gibt es kein Portal mehr. Aus deiner Liste entfernt.", // missing
                        "Vom Tisch gelernte Portale: $1",          // table_learned
                        "Neu auf dem Tisch eingetragene Portale: $1", // table_recorded
                        "Eingetragene Portale: $1",                // table_count
                        "Wähle ein Portal auf der Karte",          // map_hint
                        "Klick",                                   // click
                        "Rechtsklick",                             // right_click
                        "Sortieren: nächste",                      // sort_nearest
                        "Sortieren: fernste",                      // sort_farthest
                        "Ignoriert",                               // tab_ignored
                        "Ignorieren",                              // ignore
                        "Keine ignorierten Portale.",              // empty_ignored
                        "$1 wird ignoriert. Es steht im Tab „Ignoriert“.", // ignored
                        "Beide Enden umbenennen",                  // rename_both
                        "Das andere Portal ist außer Reichweite: nur dieses wurde umbenannt.", // rename_failed
                        "Umbenennen",                              // rename
                        "Dieses Portal ist außer Reichweite: Besuche es, um es umzubenennen.", // rename_unreachable
                        "Nur Portale",                             // only_portals
                        "Mittelklick",                             // middle_click
                        "Unbenannte Portale werden ignoriert. Sie sind im Tab „Ignoriert“.", // ignored_unnamed
                        "Portalnamen",                             // portal_names
                        "Portal $1 ist verschwunden, du bist zurück am Ausgangsort. Aus deiner Liste entfernt.", // returned
                    }
                },
                {
                    "Dutch", new[]
                    {
                        "Portalen",                                // title
                        "Vanaf: $1",                               // from
                        "Zoeken...",                               // search
                        "Alle",                                    // tab_all
                        "Favorieten",                              // tab_favorites
                        "Sorteren: naam",                          // sort_name
                        "Kaart",                                   // map_view
                        "Lijst",                                   // list_view
                        "Sluiten",                                 // close
                        "Bekende portalen: $1",                    // known
                        "Verborgen in de buurt: $1",               // hidden
                        "Ontdek er meer door te verkennen of bij een kaarttafel", // learn_more
                        "Reizen",                                  // travel
                        "Favoriet",                                // favorite
                        "Tabbladen",                               // tabs
                        "Kiezen",                                  // select
                        "Volgend portaal",                         // next
                        "Annuleren",                               // cancel
                        "Reizen naar...",                          // travel_to
                        "Naamloos portaal",                        // unnamed
                        "Je kent nog geen ander portaal. Bezoek portalen of lees een kaarttafel.", // empty_none
                        "Alle portalen die je kent zijn dichtbij (verborgen).", // empty_hidden
                        "Nog geen favoriete portalen.",            // empty_favorites
                        "Geen portaal komt overeen met de zoekopdracht.", // empty_search
                        "Nieuw portaal: $1",                       // new
                        "Portaal $1 is verdwenen. Verwijderd uit je lijst.", // gone
                        "Hier is geen portaal meer. Verwijderd uit je lijst.", // missing
                        "Portalen geleerd van de tafel: $1",       // table_learned
                        "Nieuwe portalen op de tafel vastgelegd: $1", // table_recorded
                        "Vastgelegde portalen: $1",                // table_count
                        "Kies een portaal op de kaart",            // map_hint
                        "Klik",                                    // click
                        "Rechtsklik",                              // right_click
                        "Sorteren: dichtstbij",                    // sort_nearest
                        "Sorteren: verst weg",                     // sort_farthest
                        "Genegeerd",                               // tab_ignored
                        "Negeren",                                 // ignore
                        "Geen genegeerde portalen.",               // empty_ignored
                        "$1 wordt genegeerd. Je vindt het op het tabblad Genegeerd.", // ignored
                        "Beide uiteinden hernoemen",               // rename_both
                        "Het andere portaal is buiten bereik: alleen dit is hernoemd.", // rename_failed
                        "Hernoemen",                               // rename
                        "Dit portaal is buiten bereik: bezoek het om het te hernoemen.", // rename_unreachable
                        "Alleen portalen",                         // only_portals
                        "Middelklik",                              // middle_click
                        "Naamloze portalen worden genegeerd. Je vindt ze op het tabblad Genegeerd.", // ignored_unnamed
                        "Portaalnamen",                            // portal_names
                        "Portaal $1 is verdwenen, je bent terug bij je vertrekpunt. Verwijderd uit je lijst.", // returned
                    }
                },
                {
                    "Swedish", new[]
                    {
                        "Portaler",                                // title
                        "Från: $1",                                // from
                        "Sök...",                                  // search
                        "Alla",                                    // tab_all
                        "Favoriter",                               // tab_favorites
                        "Sortera: namn",                           // sort_name
                        "Karta",                                   // map_view
                        "Lista",                                   // list_view
                        "Stäng",                                   // close
                        "Kända portaler: $1",                      // known
                        "Dolda i närheten: $1",                    // hidden
                        "Lär dig fler genom att utforska eller vid ett kartbord", // learn_more
                        "Res",                                     // travel
                        "Favorit",                                 // favorite
                        "Flikar",                                  // tabs
                        "Välj",                                    // select
                        "Nästa portal",                            // next
                        "Avbryt",                                  // cancel
                        "Res till...",                             // travel_to
                        "Namnlös portal",                          // unnamed
                        "Du känner inte till någon annan portal än. Besök portaler eller läs ett kartbord.", // empty_none
                        "Alla portaler du känner till är i närheten (dolda).", // empty_hidden
                        "Inga favoritportaler än.",                // empty_favorites
                        "Ingen portal matchar sökningen.",         // empty_search
                        "Ny portal: $1",                           // new
                        "Portalen $1 är borta. Borttagen från listan.", // gone
                        "Här finns ingen portal längre. Borttagen från listan.", // missing
                        "Portaler lärda från bordet: $1",          // table_learned
                        "Nya portaler sparade på bordet: $1",      // table_recorded
                        "Sparade portaler: $1",                    // table_count
                        "Välj en portal på kartan",                // map_hint
                        "Klick",                                   // click
                        "Högerklick",                              // right_click
                        "Sortera: närmast",                        // sort_nearest
                        "Sortera: längst bort",                    // sort_farthest
                        "Ignorerade",                              // tab_ignored
                        "Ignorera",                                // ignore
                        "Inga ignorerade portaler.",               // empty_ignored
                        "$1 ignoreras. Den finns under fliken Ignorerade.", // ignored
                        "Byt namn på båda",                        // rename_both
                        "Den andra portalen är utom räckhåll: bara den här fick nytt namn.", // rename_failed
                        "Byt namn",                                // rename
                        "Portalen är utom räckhåll: besök den för att byta namn på den.", // rename_unreachable
                        "Bara portaler",                           // only_portals
                        "Mittenklick",                             // middle_click
                        "Namnlösa portaler ignoreras. De finns under fliken Ignorerade.", // ignored_unnamed
                        "Portalnamn",                              // portal_names
                        "Portalen $1 är borta, du är tillbaka där du startade. Borttagen från listan.", // returned
                    }
                },
                {
                    "Danish", new[]
                    {
                        "Portaler",                                // title
                        "Herfra: $1",                              // from
                        "Søg...",                                  // search
                        "Alle",                                    // tab_all
                        "Favoritter",                              // tab_favorites
                        "Sortér: navn",                            // sort_name
                        "Kort",                                    // map_view
                        "Liste",                                   // list_view
                        "Luk",                                     // close
                        "Kendte portaler: $1",                     // known
                        "Skjulte i nærheden: $1",                  // hidden
                        "Lær flere at kende ved at udforske eller ved et kortbord", // learn_more
                        "Rejs",                                    // travel
                        "Favorit",                                 // favorite
                        "Faner",                                   // tabs
                        "Vælg",                                    // select
                        "Næste portal",                            // next
                        "Annullér",                                // cancel
                        "Rejs til...",                             // travel_to
                        "Navnløs portal",                          // unnamed
                        "Du kender endnu ingen anden portal. Besøg portaler eller læs et kortbord.", // empty_none
                        "Alle de portaler, du kender, er i nærheden (skjult).", // empty_hidden
                        "Ingen favoritportaler endnu.",            // empty_favorites
                        "Ingen portal matcher søgningen.",         // empty_search
                        "Ny portal: $1",                           // new
                        "Portalen $1 er væk. Fjernet fra din liste.", // gone
                        "Her er ikke længere nogen portal. Fjernet fra din liste.", // missing
                        "Portaler lært fra bordet: $1",            // table_learned
                        "Nye portaler gemt på bordet: $1",         // table_recorded
                        "Gemte portaler: $1",                      // table_count
                        "Vælg en portal på kortet",                // map_hint
                        "Klik",                                    // click
                        "Højreklik",                               // right_click
                        "Sortér: nærmeste",                        // sort_nearest
                        "Sortér: fjerneste",                       // sort_farthest
                        "Ignorerede",                              // tab_ignored
                        "Ignorér",                                 // ignore
                        "Ingen ignorerede portaler.",              // empty_ignored
                        "$1 ignoreres. Den ligger under fanen Ignorerede.", // ignored
                        "Omdøb begge ender",                       // rename_both
                        "Den anden portal er uden for rækkevidde: kun denne blev omdøbt.", // rename_failed
                        "Omdøb",                                   // rename
                        "Portalen er uden for rækkevidde: besøg den for at omdøbe den.", // rename_unreachable
                        "Kun portaler",                            // only_portals
                        "Midterklik",                              // middle_click
                        "Navnløse portaler ignoreres. De ligger under fanen Ignorerede.", // ignored_unnamed
                        "Portalnavne",                             // portal_names
                        "Portalen $1 er væk, du er tilbage, hvor du startede. Fjernet fra din liste.", // returned
                    }
                },
                {
                    "Norwegian", new[]
                    {
                        "Portaler",                                // title
                        "Herfra: $1",                              // from
                        "Søk...",                                  // search
                        "Alle",                                    // tab_all
                        "Favoritter",                              // tab_favorites
                        "Sorter: navn",                            // sort_name
                        "Kart",                                    // map_view
                        "Liste",                                   // list_view
                        "Lukk",                                    // close
                        "Kjente portaler: $1",                     // known
                        "Skjult i nærheten: $1",                   // hidden
                        "Lær flere ved å utforske eller ved et kartbord", // learn_more
                        "Reis",                                    // travel
                        "Favoritt",                                // favorite
                        "Faner",                                   // tabs
                        "Velg",                                    // select
                        "Neste portal",                            // next
                        "Avbryt",                                  // cancel
                        "Reis til...",                             // travel_to
                        "Navnløs portal",                          // unnamed
                        "Du kjenner ingen andre portaler ennå. Besøk portaler eller les et kartbord.", // empty_none
                        "Alle portalene du kjenner er i nærheten (skjult).", // empty_hidden
                        "Ingen favorittportaler ennå.",            // empty_favorites
                        "Ingen portal passer til søket.",          // empty_search
                        "Ny portal: $1",                           // new
                        "Portalen $1 er borte. Fjernet fra listen.", // gone
                        "Her er det ikke lenger noen portal. Fjernet fra listen.", // missing
                        "Portaler lært fra bordet: $1",            // table_learned
                        "Nye portaler lagret på bordet: $1",       // table_recorded
                        "Lagrede portaler: $1",                    // table_count
                        "Velg en portal på kartet",                // map_hint
                        "Klikk",                                   // click
                        "Høyreklikk",                              // right_click
                        "Sorter: nærmeste",                        // sort_nearest
                        "Sorter: fjerneste",                       // sort_farthest
                        "Ignorerte",                               // tab_ignored
                        "Ignorer",                                 // ignore
                        "Ingen ignorerte portaler.",               // empty_ignored
                        "$1 ignoreres. Den ligger under fanen Ignorerte.", // ignored
                        "Gi begge nytt navn",                      // rename_both
                        "Den andre portalen er utenfor rekkevidde: bare denne fikk nytt navn.", // rename_failed
                        "Gi nytt navn",                            // rename
                        "Portalen er utenfor rekkevidde: besøk den for å gi den nytt navn.", // rename_unreachable
                        "Bare portaler",                           // only_portals
                        "Midtklikk",                               // middle_click
                        "Navnløse portaler ignoreres. De ligger under fanen Ignorerte.", // ignored_unnamed
                        "Portalnavn",                              // portal_names
                        "Portalen $1 er borte, du er tilbake der du startet. Fjernet fra listen.", // returned
                    }
                },
                {
                    "Icelandic", new[]
                    {
                        "Gáttir",                                  // title
                        "Héðan: $1",                               // from
                        "Leita...",                                // search
                        "Allar",                                   // tab_all
                        "Eftirlæti",                               // tab_favorites
                        "Raða: nafn",                              // sort_name
                        "Kort",                                    // map_view
                        "Listi",                                   // list_view
                        "Loka",                                    // close
                        "Þekktar gáttir: $1",                      // known
                        "Faldar í nágrenninu: $1",                 // hidden
                        "Lærðu fleiri með því að kanna heiminn eða við kortaborð", // learn_more
                        "Ferðast",                                 // travel
                        "Eftirlæti",                               // favorite
                        "Flipar",                                  // tabs
                        "Velja",                                   // select
                        "Næsta gátt",                              // next
                        "Hætta við",                               // cancel
                        "Ferðast til...",                          // travel_to
                        "Nafnlaus gátt",                           // unnamed
                        "Þú þekkir enga aðra gátt enn. Heimsæktu gáttir eða lestu kortaborð.", // empty_none
                        "Allar gáttirnar sem þú þekkir eru nálægt (faldar).", // empty_hidden
                        "Engar eftirlætisgáttir enn.",             // empty_favorites
                        "Engin gátt passar við leitina.",          // empty_search
                        "Ný gátt: $1",                             // new
                        "Gáttin $1 er horfin. Fjarlægð af listanum.", // gone
                        "Hér er ekki lengur gátt. Fjarlægð af listanum.", // missing
                        "Gáttir lærðar af borðinu: $1",            // table_learned
                        "Nýjar gáttir skráðar á borðið: $1",       // table_recorded
                        "Skráðar gáttir: $1",                      // table_count
                        "Veldu gátt á kortinu",                    // map_hint
                        "Smella",                                  // click
                        "Hægrismella",                             // right_click
                        "Raða: næst",                              // sort_nearest
                        "Raða: fjærst",                            // sort_farthest
                        "Hunsaðar",                                // tab_ignored
                        "Hunsa",                                   // ignore
                        "Engar hunsaðar gáttir.",                  // empty_ignored
                        "$1 er hunsuð. Hún er á flipanum Hunsaðar.", // ignored
                        "Endurnefna báða enda",                    // rename_both
                        "Hin gáttin er utan seilingar: aðeins þessi var endurnefnd.", // rename_failed
                        "Endurnefna",                              // rename
                        "Gáttin er utan seilingar: heimsæktu hana til að endurnefna hana.", // rename_unreachable
                        "Aðeins gáttir",                           // only_portals
                        "Miðjusmella",                             // middle_click
                        "Nafnlausar gáttir eru hunsaðar. Þær eru á flipanum Hunsaðar.", // ignored_unnamed
                        "Heiti gátta",                             // portal_names
                        "Gáttin $1 er horfin, þú ert aftur á upphafsstað. Fjarlægð af listanum.", // returned
                    }
                },
                {
                    "Finnish", new[]
                    {
                        "Portaalit",                               // title
                        "Täältä: $1",                              // from
                        "Hae...",                                  // search
                        "Kaikki",                                  // tab_all
                        "Suosikit",                                // tab_favorites
                        "Järjestys: nimi",                         // sort_name
                        "Kartta",                                  // map_view
                        "Lista",                                   // list_view
                        "Sulje",                                   // close
                        "Tunnetut portaalit: $1",                  // known
                        "Piilotettu lähellä: $1",                  // hidden
                        "Opi lisää tutkimalla tai karttapöydän ääressä", // learn_more
                        "Matkusta",                                // travel
                        "Suosikki",                                // favorite
                        "Välilehdet",                              // tabs
                        "Valitse",                                 // select
                        "Seuraava portaali",                       // next
                        "Peruuta",                                 // cancel
                        "Matkusta kohteeseen...",                  // travel_to
                        "Nimetön portaali",                        // unnamed
                        "Et tunne vielä muita portaaleja. Käy portaaleilla tai lue karttapöytä.", // empty_none
                        "Kaikki tuntemasi portaalit ovat lähellä (piilotettu).", // empty_hidden
                        "Ei vielä suosikkiportaaleja.",            // empty_favorites
                        "Mikään portaali ei vastaa hakua.",        // empty_search
                        "Uusi portaali: $1",                       // new
                        "Portaali $1 on poissa. Poistettu listalta.", // gone
                        "Täällä ei ole enää portaalia. Poistettu listalta.", // missing
                        "Pöydältä opitut portaalit: $1",           // table_learned
                        "Pöydälle tallennetut uudet portaalit: $1", // table_recorded
                        "Tallennetut portaalit: $1",               // table_count
                        "Valitse portaali kartalta",               // map_hint
                        "Napsautus",                               // click
                        "Oikea napsautus",                         // right_click
                        "Järjestys: lähimmät",                     // sort_nearest
                        "Järjestys: kaukaisimmat",                 // sort_farthest
                        "Ohitetut",                                // tab_ignored
                        "Ohita",                                   // ignore
                        "Ei ohitettuja portaaleja.",               // empty_ignored
                        "$1 ohitetaan. Löydät sen Ohitetut-välilehdeltä.", // ignored
                        "Nimeä molemmat päät",                     // rename_both
                        "Toinen portaali on ulottumattomissa: vain tämä nimettiin uudelleen.", // rename_failed
                        "Nimeä uudelleen",                         // rename
                        "Portaali on ulottumattomissa: käy sen luona nimetäksesi sen uudelleen.", // rename_unreachable
                        "Vain portaalit",                          // only_portals
                        "Keskinapsautus",                          // middle_click
                        "Nimettömät portaalit ohitetaan. Löydät ne Ohitetut-välilehdeltä.", // ignored_unnamed
                        "Portaalien nimet",                        // portal_names
                        "Portaali $1 on poissa, joten palasit lähtöpaikkaan. Poistettu listalta.", // returned
                    }
                },
                {
                    "French", new[]
                    {
                        "Portails",                                // title
                        "Depuis : $1",                             // from
                        "Rechercher...",                           // search
                        "Tous",                                    // tab_all
                        "Favoris",                                 // tab_favorites
                        "Tri : nom",                               // sort_name
                        "Carte",                                   // map_view
                        "Liste",                                   // list_view
                        "Fermer",                                  // close
                        "Portails connus : $1",                    // known
                        "Masqués à proximité : $1",                // hidden
                        "Découvrez-en d'autres en explorant ou à une table de cartographie", // learn_more
                        "Voyager",                                 // travel
                        "Favori",                                  // favorite
                        "Onglets",                                 // tabs
                        "Choisir",                                 // select
                        "Portail suivant",                         // next
                        "Annuler",                                 // cancel
                        "Voyager vers...",                         // travel_to
                        "Portail sans nom",                        // unnamed
                        "Vous ne connaissez encore aucun autre portail. Visitez des portails ou consultez une table de cartographie.", // empty_none
                        "Tous les portails que vous connaissez sont à proximité (masqués).", // empty_hidden
                        "Aucun portail favori pour l'instant.",    // empty_favorites
                        "Aucun portail ne correspond à la recherche.", // empty_search
                        "Nouveau portail : $1",                    // new
                        "Le portail $1 a disparu. Retiré de votre liste.", // gone
                        "Il n'y a plus de portail ici. Retiré de votre liste.", // missing
                        "Portails appris sur la table : $1",       // table_learned
                        "Nouveaux portails inscrits sur la table : $1", // table_recorded
                        "Portails inscrits : $1",                  // table_count
                        "Choisissez un portail sur la carte",      // map_hint
                        "Clic",                                    // click
                        "Clic droit",                              // right_click
                        "Tri : plus proches",                      // sort_nearest
                        "Tri : plus lointains",                    // sort_farthest
                        "Ignorés",                                 // tab_ignored
                        "Ignorer",                                 // ignore
                        "Aucun portail ignoré.",                   // empty_ignored
                        "$1 est ignoré. Il se trouve dans l'onglet Ignorés.", // ignored
                        "Renommer les deux",                       // rename_both
                        "L'autre portail est hors de portée : seul celui-ci a été renommé.", // rename_failed
                        "Renommer",                                // rename
                        "Ce portail est hors de portée : rendez-vous-y pour le renommer.", // rename_unreachable
                        "Portails seuls",                          // only_portals
                        "Clic molette",                            // middle_click
                        "Les portails sans nom sont ignorés. Ils se trouvent dans l'onglet Ignorés.", // ignored_unnamed
                        "Noms des portails",                       // portal_names
                        "Le portail $1 a disparu : retour au point de départ. Retiré de votre liste.", // returned
                    }
                },
                {
                    "Italian", new[]
                    {
                        "Portali",                                 // title
                        "Da: $1",                                  // from
                        "Cerca...",                                // search
                        "Tutti",                                   // tab_all
                        "Preferiti",                               // tab_favorites
                        "Ordina: nome",                            // sort_name
                        "Mappa",                                   // map_view
                        "Elenco",                                  // list_view
                        "Chiudi",                                  // close
                        "Portali conosciuti: $1",                  // known
                        "Nascosti nelle vicinanze: $1",            // hidden
                        "Scoprine altri esplorando o a un tavolo cartografico", // learn_more
                        "Viaggia",                                 // travel
                        "Preferito",                               // favorite
                        "Schede",                                  // tabs
                        "Seleziona",                               // select
                        "Portale successivo",                      // next
                        "Annulla",                                 // cancel
                        "Viaggia verso...",                        // travel_to
                        "Portale senza nome",                      // unnamed
                        "Non conosci ancora nessun altro portale. Visita i portali o leggi un tavolo cartografico.", // empty_none
                        "Tutti i portali che conosci sono vicini (nascosti).", // empty_hidden
                        "Ancora nessun portale preferito.",        // empty_favorites
                        "Nessun portale corrisponde alla ricerca.", // empty_search
                        "Nuovo portale: $1",                       // new
                        "Il portale $1 è scomparso. Rimosso dall'elenco.", // gone
                        "Qui non c'è più nessun portale. Rimosso dall'elenco.", // missing
                        "Portali appresi dal tavolo: $1",          // table_learned
                        "Nuovi portali registrati sul tavolo: $1", // table_recorded
                        "Portali registrati: $1",                  // table_count
                        "Scegli un portale sulla mappa",           // map_hint
                        "Clic",                                    // click
                        "Clic destro",                             // right_click
                        "Ordina: più vicini",                      // sort_nearest
                        "Ordina: più lontani",                     // sort_farthest
                        "Ignorati",                                // tab_ignored
                        "Ignora",                                  // ignore
                        "Nessun portale ignorato.",                // empty_ignored
                        "$1 è ignorato. Lo trovi nella scheda Ignorati.", // ignored
                        "Rinomina entrambi",                      // rename_both
                        "L'altro portale è fuori portata: è stato rinominato solo questo.", // rename_failed
                        "Rinomina",                                // rename
                        "Questo portale è fuori portata: visitalo per rinominarlo.", // rename_unreachable
                        "Solo portali",                            // only_portals
                        "Clic centrale",                           // middle_click
                        "I portali senza nome sono ignorati. Si trovano nella scheda Ignorati.", // ignored_unnamed
                        "Nomi dei portali",                        // portal_names
                        "Il portale $1 è scomparso: ritorno al punto di partenza. Rimosso dall'elenco.", // returned
                    }
                },
                {
                    "Spanish", new[]
                    {
                        "Portales",                                // title
                        "Desde: $1",                               // from
                        "Buscar...",                               // search
                        "Todos",                                   // tab_all
                        "Favoritos",                               // tab_favorites
                        "Ordenar: nombre",                         // sort_name
                        "Mapa",                                    // map_view
                        "Lista",                                   // list_view
                        "Cerrar",                                  // close
                        "Portales conocidos: $1",                  // known
                        "Ocultos cerca: $1",                       // hidden
                        "Descubre más explorando o en una mesa de cartografía", // learn_more
                        "Viajar",                                  // travel
                        "Favorito",                                // favorite
                        "Pestañas",                                // tabs
                        "Elegir",                                  // select
                        "Siguiente portal",                        // next
                        "Cancelar",                                // cancel
                        "Viajar a...",                             // travel_to
                        "Portal sin nombre",                       // unnamed
                        "Aún no conoces ningún otro portal. Visita portales o lee una mesa de cartografía.", // empty_none
                        "Todos los portales que conoces están cerca (ocultos).", // empty_hidden
                        "Aún no hay portales favoritos.",          // empty_favorites
                        "Ningún portal coincide con la búsqueda.", // empty_search
                        "Nuevo portal: $1",                        // new
                        "El portal $1 ha desaparecido. Eliminado de tu lista.", // gone
                        "Aquí ya no hay ningún portal. Eliminado de tu lista.", // missing
                        "Portales aprendidos de la mesa: $1",      // table_learned
                        "Nuevos portales registrados en la mesa: $1", // table_recorded
                        "Portales registrados: $1",                // table_count
                        "Elige un portal en el mapa",              // map_hint
                        "Clic",                                    // click
                        "Clic derecho",                            // right_click
                        "Ordenar: más cercanos",                   // sort_nearest
                        "Ordenar: más lejanos",                    // sort_farthest
                        "Ignorados",                               // tab_ignored
                        "Ignorar",                                 // ignore
                        "No hay portales ignorados.",              // empty_ignored
                        "$1 está ignorado. Está en la pestaña Ignorados.", // ignored
                        "Renombrar ambos",                        // rename_both
                        "El otro portal está fuera de alcance: solo se renombró este.", // rename_failed
                        "Renombrar",                               // rename
                        "Este portal está fuera de alcance: visítalo para renombrarlo.", // rename_unreachable
                        "Solo portales",                           // only_portals
                        "Clic central",                            // middle_click
                        "Los portales sin nombre se ignoran. Están en la pestaña Ignorados.", // ignored_unnamed
                        "Nombres de portales",                     // portal_names
                        "El portal $1 ha desaparecido: vuelta al punto de partida. Eliminado de tu lista.", // returned
                    }
                },
                {
                    "Portuguese_European", new[]
                    {
                        "Portais",                                 // title
                        "De: $1",                                  // from
                        "Pesquisar...",                            // search
                        "Todos",                                   // tab_all
                        "Favoritos",                               // tab_favorites
                        "Ordenar: nome",                           // sort_name
                        "Mapa",                                    // map_view
                        "Lista",                                   // list_view
                        "Fechar",                                  // close
                        "Portais conhecidos: $1",                  // known
                        "Ocultos por perto: $1",                   // hidden
                        "Descobre mais ao explorar ou numa mesa de cartografia", // learn_more
                        "Viajar",                                  // travel
                        "Favorito",                                // favorite
                        "Separadores",                             // tabs
                        "Escolher",                                // select
                        "Portal seguinte",                         // next
                        "Cancelar",                                // cancel
                        "Viajar para...",                          // travel_to
                        "Portal sem nome",                         // unnamed
                        "Ainda não conheces nenhum outro portal. Visita portais ou lê uma mesa de cartografia.", // empty_none
                        "Todos os portais que conheces estão por perto (ocultos).", // empty_hidden
                        "Ainda não há portais favoritos.",         // empty_favorites
                        "Nenhum portal corresponde à pesquisa.",   // empty_search
                        "Novo portal: $1",                         // new
                        "O portal $1 desapareceu. Removido da tua lista.", // gone
                        "Já não há nenhum portal aqui. Removido da tua lista.", // missing
                        "Portais aprendidos na mesa: $1",          // table_learned
                        "Novos portais registados na mesa: $1",    // table_recorded
                        "Portais registados: $1",                  // table_count
                        "Escolhe um portal no mapa",               // map_hint
                        "Clique",                                  // click
                        "Clique direito",                          // right_click
                        "Ordenar: mais próximos",                  // sort_nearest
                        "Ordenar: mais distantes",                 // sort_farthest
                        "Ignorados",                               // tab_ignored
                        "Ignorar",                                 // ignore
                        "Não há portais ignorados.",               // empty_ignored
                        "$1 está ignorado. Está no separador Ignorados.", // ignored
                        "Renomear ambos",                         // rename_both
                        "O outro portal está fora de alcance: só este foi renomeado.", // rename_failed
                        "Mudar o nome",                            // rename
                        "Este portal está fora de alcance: visite-o para lhe mudar o nome.", // rename_unreachable
                        "Só portais",                              // only_portals
                        "Clique do meio",                          // middle_click
                        "Os portais sem nome são ignorados. Estão no separador Ignorados.", // ignored_unnamed
                        "Nomes dos portais",                       // portal_names
                        "O portal $1 desapareceu: regresso ao ponto de partida. Removido da tua lista.", // returned
                    }
                },
                {
                    "Portuguese_Brazilian", new[]
                    {
                        "Portais",                                 // title
                        "De: $1",                                  // from
                        "Buscar...",                               // search
                        "Todos",                                   // tab_all
                        "Favoritos",                               // tab_favorites
                        "Ordenar: nome",                           // sort_name
                        "Mapa",                                    // map_view
                        "Lista",                                   // list_view
                        "Fechar",                                  // close
                        "Portais conhecidos: $1",                  // known
                        "Ocultos por perto: $1",                   // hidden
                        "Descubra mais explorando ou em uma mesa de cartografia", // learn_more
                        "Viajar",                                  // travel
                        "Favorito",                                // favorite
                        "Abas",                                    // tabs
                        "Escolher",                                // select
                        "Próximo portal",                          // next
                        "Cancelar",                                // cancel
                        "Viajar para...",                          // travel_to
                        "Portal sem nome",                         // unnamed
                        "Você ainda não conhece nenhum outro portal. Visite portais ou leia uma mesa de cartografia.", // empty_none
                        "Todos os portais que você conhece estão por perto (ocultos).", // empty_hidden
                        "Ainda não há portais favoritos.",         // empty_favorites
                        "Nenhum portal corresponde à busca.",      // empty_search
                        "Novo portal: $1",                         // new
                        "O portal $1 sumiu. Removido da sua lista.", // gone
                        "Não há mais nenhum portal aqui. Removido da sua lista.", // missing
                        "Portais aprendidos na mesa: $1",          // table_learned
                        "Novos portais registrados na mesa: $1",   // table_recorded
                        "Portais registrados: $1",                 // table_count
                        "Escolha um portal no mapa",               // map_hint
                        "Clique",                                  // click
                        "Clique direito",                          // right_click
                        "Ordenar: mais próximos",                  // sort_nearest
                        "Ordenar: mais distantes",                 // sort_farthest
                        "Ignorados",                               // tab_ignored
                        "Ignorar",                                 // ignore
                        "Não há portais ignorados.",               // empty_ignored
                        "$1 está ignorado. Está na aba Ignorados.", // ignored
                        "Renomear ambos",                         // rename_both
                        "O outro portal está fora de alcance: só este foi renomeado.", // rename_failed
                        "Renomear",                                // rename
                        "Este portal está fora de alcance: visite-o para renomeá-lo.", // rename_unreachable
                        "Só portais",                              // only_portals
                        "Clique do meio",                          // middle_click
                        "Os portais sem nome são ignorados. Eles estão na aba Ignorados.", // ignored_unnamed
                        "Nomes dos portais",                       // portal_names
                        "O portal $1 sumiu: volta ao ponto de partida. Removido da sua lista.", // returned
                    }
                },
                {
                    "Romanian", new[]
                    {
                        "Portaluri",                               // title
                        "De aici: $1",                             // from
                        "Caută...",                                // search
                        "Toate",                                   // tab_all
                        "Favorite",                                // tab_favorites
                        "Sortare: nume",                           // sort_name
                        "Hartă",                                   // map_view
                        "Listă",                                   // list_view
                        "Închide",                                 // close
                        "Portaluri cunoscute: $1",                 // known
                        "Ascunse în apropiere: $1",                // hidden
                        "Descoperă altele explorând sau la o masă de cartografie", // learn_more
                        "Călătorește",                             // travel
                        "Favorit",                                 // favorite
                        "File",                                    // tabs
                        "Alege",                                   // select
                        "Portalul următor",                        // next
                        "Anulează",                                // cancel
                        "Călătorește spre...",                     // travel_to
                        "Portal fără nume",                        // unnamed
                        "Nu cunoști încă niciun alt portal. Vizitează portaluri sau citește o masă de cartografie.", // empty_none
                        "Toate portalurile pe care le cunoști sunt în apropiere (ascunse).", // empty_hidden
                        "Încă nu ai portaluri favorite.",          // empty_favorites
                        "Niciun portal nu se potrivește căutării.", // empty_search
                        "Portal nou: $1",                          // new
                        "Portalul $1 a dispărut. Eliminat din listă.", // gone
                        "Aici nu mai este niciun portal. Eliminat din listă.", // missing
                        "Portaluri învățate de la masă: $1",       // table_learned
                        "Portaluri noi înregistrate pe masă: $1",  // table_recorded
                        "Portaluri înregistrate: $1",              // table_count
                        "Alege un portal pe hartă",                // map_hint
                        "Clic",                                    // click
                        "Clic dreapta",                            // right_click
                        "Sortare: cele mai apropiate",             // sort_nearest
                        "Sortare: cele mai îndepărtate",           // sort_farthest
                        "Ignorate",                                // tab_ignored
                        "Ignoră",                                  // ignore
                        "Niciun portal ignorat.",                  // empty_ignored
                        "$1 este ignorat. Îl găsești în fila Ignorate.", // ignored
                        "Redenumește ambele",                     // rename_both
                        "Celălalt portal nu poate fi atins: doar acesta a fost redenumit.", // rename_failed
                        "Redenumește",                             // rename
                        "Acest portal este în afara razei: vizitează-l pentru a-l redenumi.", // rename_unreachable
                        "Doar portaluri",                          // only_portals
                        "Clic din mijloc",                         // middle_click
                        "Portalurile fără nume sunt ignorate. Le găsești în fila Ignorate.", // ignored_unnamed
                        "Numele portalurilor",                     // portal_names
                        "Portalul $1 a dispărut: întoarcere la punctul de plecare. Eliminat din listă.", // returned
                    }
                },
                {
                    "Hungarian", new[]
                    {
                        "Portálok",                                // title
                        "Innen: $1",                               // from
                        "Keresés...",                              // search
                        "Összes",                                  // tab_all
                        "Kedvencek",                               // tab_favorites
                        "Rendezés: név",                           // sort_name
                        "Térkép",                                  // map_view
                        "Lista",                                   // list_view
                        "Bezárás",                                 // close
                        "Ismert portálok: $1",                     // known
                        "Rejtett a közelben: $1",                  // hidden
                        "Fedezz fel többet felfedezéssel vagy egy térképasztalnál", // learn_more
                        "Utazás",                                  // travel
                        "Kedvenc",                                 // favorite
                        "Fülek",                                   // tabs
                        "Kiválasztás",                             // select
                        "Következő portál",                        // next
                        "Mégse",                                   // cancel
                        "Utazás ide...",                           // travel_to
                        "Névtelen portál",                         // unnamed
                        "Még nem ismersz más portált. Látogass el portálokhoz, vagy olvass el egy térképasztalt.", // empty_none
                        "Az összes ismert portálod a közelben van (rejtve).", // empty_hidden
                        "Még nincsenek kedvenc portáljaid.",       // empty_favorites
                        "Egy portál sem felel meg a keresésnek.",  // empty_search
                        "Új portál: $1",                           // new
                        "A(z) $1 portál eltűnt. Eltávolítva a listáról.", // gone
                        "Itt már nincs portál. Eltávolítva a listáról.", // missing
                        "Az asztalról megismert portálok: $1",     // table_learned
                        "Az asztalra felírt új portálok: $1",      // table_recorded
                        "Felírt portálok: $1",                     // table_count
                        "Válassz egy portált a térképen",          // map_hint
                        "Kattintás",                               // click
                        "Jobb kattintás",                          // right_click
                        "Rendezés: legközelebbi",                  // sort_nearest
                        "Rendezés: legtávolabbi",                  // sort_farthest
                        "Mellőzöttek",                             // tab_ignored
                        "Mellőzés",                                // ignore
                        "Nincsenek mellőzött portálok.",           // empty_ignored
                        "$1 mellőzve. A Mellőzöttek lapon találod.", // ignored
                        "Mindkét vég átnevezése",                  // rename_both
                        "A másik portál nem érhető el: csak ez lett átnevezve.", // rename_failed
                        "Átnevezés",                               // rename
                        "Ez a portál elérhetetlen: látogasd meg, hogy átnevezhesd.", // rename_unreachable
                        "Csak portálok",                           // only_portals
                        "Középső kattintás",                       // middle_click
                        "A névtelen portálok mellőzve vannak. A Mellőzöttek lapon találod őket.", // ignored_unnamed
                        "Portálnevek",                             // portal_names
                        "A(z) $1 portál eltűnt, ezért visszakerültél a kiindulópontra. Eltávolítva a listáról.", // returned
                    }
                },
                {
                    "Lithuanian", new[]
                    {
                        "Portalai",                                // title
                        "Iš čia: $1",                              // from
                        "Ieškoti...",                              // search
                        "Visi",                                    // tab_all
                        "Mėgstami",                                // tab_favorites
                        "Rikiuoti: pavadinimas",                   // sort_name
                        "Žemėlapis",                               // map_view
                        "Sąrašas",                                 // list_view
                        "Uždaryti",                                // close
                        "Žinomi portalai: $1",                     // known
                        "Paslėpti netoliese: $1",                  // hidden
                        "Sužinokite daugiau tyrinėdami arba prie kartografijos stalo", // learn_more
                        "Keliauti",                                // travel
                        "Mėgstamas",                               // favorite
                        "Skirtukai",                               // tabs
                        "Pasirinkti",                              // select
                        "Kitas portalas",                          // next
                        "Atšaukti",                                // cancel
                        "Keliauti į...",                           // travel_to
                        "Portalas be pavadinimo",                  // unnamed
                        "Dar nežinote jokio kito portalo. Aplankykite portalus arba perskaitykite kartografijos stalą.", // empty_none
                        "Visi jums žinomi portalai yra netoliese (paslėpti).", // empty_hidden
                        "Dar nėra mėgstamų portalų.",              // empty_favorites
                        "Paieškos neatitinka joks portalas.",      // empty_search
                        "Naujas portalas: $1",                     // new
                        "Portalas $1 dingo. Pašalintas iš sąrašo.", // gone
                        "Čia nebėra portalo. Pašalintas iš sąrašo.", // missing
                        "Portalai, sužinoti iš stalo: $1",         // table_learned
                        "Nauji portalai, įrašyti ant stalo: $1",   // table_recorded
                        "Įrašyti portalai: $1",                    // table_count
                        "Pasirinkite portalą žemėlapyje",          // map_hint
                        "Spustelėjimas",                           // click
                        "Dešinysis spustelėjimas",                 // right_click
                        "Rikiuoti: artimiausi",                    // sort_nearest
                        "Rikiuoti: tolimiausi",                    // sort_farthest
                        "Ignoruojami",                             // tab_ignored
                        "Ignoruoti",                               // ignore
                        "Ignoruojamų portalų nėra.",               // empty_ignored
                        "$1 ignoruojamas. Jį rasite skirtuke „Ignoruojami“.", // ignored
                        "Pervadinti abu galus",                    // rename_both
                        "Kitas portalas nepasiekiamas: pervadintas tik šis.", // rename_failed
                        "Pervadinti",                              // rename
                        "Šis portalas nepasiekiamas: aplankykite jį, kad galėtumėte pervadinti.", // rename_unreachable
                        "Tik portalai",                            // only_portals
                        "Vidurinis spustelėjimas",                 // middle_click
                        "Portalai be pavadinimo ignoruojami. Juos rasite skirtuke „Ignoruojami“.", // ignored_unnamed
                        "Portalų pavadinimai",                     // portal_names
                        "Portalas $1 dingo: grįžimas į pradinę vietą. Pašalintas iš sąrašo.", // returned
                    }
                },
                {
                    "Latvian", new[]
                    {
                        "Portāli",                                 // title
                        "No šejienes: $1",                         // from
                        "Meklēt...",                               // search
                        "Visi",                                    // tab_all
                        "Izlase",                                  // tab_favorites
                        "Kārtot: nosaukums",                       // sort_name
                        "Karte",                                   // map_view
                        "Saraksts",                                // list_view
                        "Aizvērt",                                 // close
                        "Zināmie portāli: $1",                     // known
                        "Paslēpti tuvumā: $1",                     // hidden
                        "Uzziniet vairāk, pētot pasauli vai pie kartogrāfijas galda", // learn_more
                        "Ceļot",                                   // travel
                        "Izlasē",                                  // favorite
                        "Cilnes",                                  // tabs
                        "Izvēlēties",                              // select
                        "Nākamais portāls",                        // next
                        "Atcelt",                                  // cancel
                        "Ceļot uz...",                             // travel_to
                        "Portāls bez nosaukuma",                   // unnamed
                        "Jūs vēl nezināt nevienu citu portālu. Apmeklējiet portālus vai izlasiet kartogrāfijas galdu.", // empty_none
                        "Visi jums zināmie portāli ir tuvumā (paslēpti).", // empty_hidden
                        "Izlasē vēl nav portālu.",                 // empty_favorites
                        "Meklēšanai neatbilst neviens portāls.",   // empty_search
                        "Jauns portāls: $1",                       // new
                        "Portāls $1 ir pazudis. Noņemts no saraksta.", // gone
                        "Šeit vairs nav portāla. Noņemts no saraksta.", // missing
                        "No galda uzzināti portāli: $1",           // table_learned
                        "Uz galda ierakstīti jauni portāli: $1",   // table_recorded
                        "Ierakstīti portāli: $1",                  // table_count
                        "Izvēlieties portālu kartē",               // map_hint
                        "Klikšķis",                                // click
                        "Labais klikšķis",                         // right_click
                        "Kārtot: tuvākie",                         // sort_nearest
                        "Kārtot: tālākie",                         // sort_farthest
                        "Ignorētie",                               // tab_ignored
                        "Ignorēt",                                 // ignore
                        "Nav ignorētu portālu.",                   // empty_ignored
                        "$1 tiek ignorēts. Tas ir cilnē Ignorētie.", // ignored
                        "Pārdēvēt abus galus",                     // rename_both
                        "Otrs portāls nav sasniedzams: pārdēvēts tikai šis.", // rename_failed
                        "Pārdēvēt",                                // rename
                        "Šis portāls nav sasniedzams: apmeklējiet to, lai to pārdēvētu.", // rename_unreachable
                        "Tikai portāli",                           // only_portals
                        "Vidējais klikšķis",                       // middle_click
                        "Portāli bez nosaukuma tiek ignorēti. Tie ir cilnē “Ignorētie”.", // ignored_unnamed
                        "Portālu nosaukumi",                       // portal_names
                        "Portāls $1 ir pazudis: atgriešanās sākumpunktā. Noņemts no saraksta.", // returned
                    }
                },
                {
                    "Turkish", new[]
                    {
                        "Portallar",                               // title
                        "Buradan: $1",                             // from
                        "Ara...",                                  // search
                        "Tümü",                                    // tab_all
                        "Favoriler",                               // tab_favorites
                        "Sırala: ad",                              // sort_name
                        "Harita",                                  // map_view
                        "Liste",                                   // list_view
                        "Kapat",                                   // close
                        "Bilinen portallar: $1",                   // known
                        "Yakında gizlenen: $1",                    // hidden
                        "Keşfederek veya bir harita masasında daha fazlasını öğren", // learn_more
                        "Yolculuk et",                             // travel
                        "Favori",                                  // favorite
                        "Sekmeler",                                // tabs
                        "Seç",                                     // select
                        "Sonraki portal",                          // next
                        "İptal",                                   // cancel
                        "Şuraya yolculuk et...",                   // travel_to
                        "İsimsiz portal",                          // unnamed
                        "Henüz başka bir portal bilmiyorsun. Portalları ziyaret et veya bir harita masasını oku.", // empty_none
                        "Bildiğin tüm portallar yakında (gizli).", // empty_hidden
                        "Henüz favori portal yok.",                // empty_favorites
                        "Aramayla eşleşen portal yok.",            // empty_search
                        "Yeni portal: $1",                         // new
                        "$1 portalı yok olmuş. Listenden kaldırıldı.", // gone
                        "Burada artık portal yok. Listenden kaldırıldı.", // missing
                        "Masadan öğrenilen portallar: $1",         // table_learned
                        "Masaya kaydedilen yeni portallar: $1",    // table_recorded
                        "Kaydedilen portallar: $1",                // table_count
                        "Haritada bir portal seç",                 // map_hint
                        "Tıkla",                                   // click
                        "Sağ tıkla",                               // right_click
                        "Sırala: en yakın",                        // sort_nearest
                        "Sırala: en uzak",                         // sort_farthest
                        "Yok sayılanlar",                          // tab_ignored
                        "Yok say",                                 // ignore
                        "Yok sayılan portal yok.",                 // empty_ignored
                        "$1 yok sayılıyor. Yok sayılanlar sekmesinde.", // ignored
                        "İki ucu da yeniden adlandır",             // rename_both
                        "Diğer portala ulaşılamıyor: yalnızca bu yeniden adlandırıldı.", // rename_failed
                        "Yeniden adlandır",                        // rename
                        "Bu geçit erişim dışında: yeniden adlandırmak için onu ziyaret edin.", // rename_unreachable
                        "Yalnızca geçitler",                       // only_portals
                        "Orta tık",                                // middle_click
                        "Adsız geçitler yok sayılıyor. Yok sayılanlar sekmesindeler.", // ignored_unnamed
                        "Geçit adları",                            // portal_names
                        "$1 portalı yok olmuş, başladığın yere geri döndün. Listenden kaldırıldı.", // returned
                    }
                },
                {
                    "Greek", new[]
                    {
                        "Πύλες",                                   // title
                        "Από: $1",                                 // from
                        "Αναζήτηση...",                            // search
                        "Όλες",                                    // tab_all
                        "Αγαπημένες",                              // tab_favorites
                        "Ταξινόμηση: όνομα",                       // sort_name
                        "Χάρτης",                                  // map_view
                        "Λίστα",                                   // list_view
                        "Κλείσιμο",                                // close
                        "Γνωστές πύλες: $1",                       // known
                        "Κρυμμένες κοντά: $1",                     // hidden
                        "Μάθετε περισσότερες εξερευνώντας ή σε ένα τραπέζι χαρτογραφίας", // learn_more
                        "Ταξίδι",                                  // travel
                        "Αγαπημένη",                               // favorite
                        "Καρτέλες",                                // tabs
                        "Επιλογή",                                 // select
                        "Επόμενη πύλη",                            // next
                        "Ακύρωση",                                 // cancel
                        "Ταξίδι προς...",                          // travel_to
                        "Πύλη χωρίς όνομα",                        // unnamed
                        "Δεν γνωρίζετε ακόμη καμία άλλη πύλη. Επισκεφθείτε πύλες ή διαβάστε ένα τραπέζι χαρτογραφίας.", // empty_none
                        "Όλες οι πύλες που γνωρίζετε είναι κοντά (κρυμμένες).", // empty_hidden
                        "Δεν υπάρχουν ακόμη αγαπημένες πύλες.",    // empty_favorites
                        "Καμία πύλη δεν ταιριάζει με την αναζήτηση.", // empty_search
                        "Νέα πύλη: $1",                            // new
                        "Η πύλη $1 χάθηκε. Αφαιρέθηκε από τη λίστα σας.", // gone
                        "Δεν υπάρχει πια πύλη εδώ. Αφαιρέθηκε από τη λίστα σας.", // missing
                        "Πύλες από το τραπέζι: $1",                // table_learned
                        "Νέες πύλες καταγράφηκαν στο τραπέζι: $1", // table_recorded
                        "Καταγεγραμμένες πύλες: $1",               // table_count
                        "Επιλέξτε μια πύλη στον χάρτη",             // map_hint
                        "Κλικ",                                    // click
                        "Δεξί κλικ",                               // right_click
                        "Ταξινόμηση: κοντινότερες",                // sort_nearest
                        "Ταξινόμηση: μακρινότερες",                // sort_farthest
                        "Αγνοημένες",                              // tab_ignored
                        "Αγνόηση",                                 // ignore
                        "Δεν υπάρχουν αγνοημένες πύλες.",          // empty_ignored
                        "Η $1 αγνοείται. Θα τη βρείτε στην καρτέλα Αγνοημένες.", // ignored
                        "Μετονομασία και των δύο άκρων",           // rename_both
                        "Η άλλη πύλη είναι εκτός εμβέλειας: μετονομάστηκε μόνο αυτή.", // rename_failed
                        "Μετονομασία",                             // rename
                        "Αυτή η πύλη είναι εκτός εμβέλειας: επισκεφθείτε την για να τη μετονομάσετε.", // rename_unreachable
                        "Μόνο πύλες",                              // only_portals
                        "Μεσαίο κλικ",                             // middle_click
                        "Οι πύλες χωρίς όνομα αγνοούνται. Βρίσκονται στην καρτέλα Αγνοημένες.", // ignored_unnamed
                        "Ονόματα πυλών",                           // portal_names
                        "Η πύλη $1 χάθηκε, οπότε επιστρέψατε στο σημείο εκκίνησης. Αφαιρέθηκε από τη λίστα σας.", // returned
                    }
                },
                {
                    "Georgian", new[]
                    {
                        "პორტალები",                               // title
                        "აქედან: $1",                              // from
                        "ძიება...",                                // search
                        "ყველა",                                   // tab_all
                        "რჩეულები",                                // tab_favorites
                        "დალაგება: სახელი",                       // sort_name
                        "რუკა",                                    // map_view
                        "სია",                                     // list_view
                        "დახურვა",                                 // close
                        "ცნობილი პორტალები: $1",                  // known
                        "ახლოს დამალული: $1",                     // hidden
                        "გაიგეთ მეტი მსოფლიოს კვლევით ან კარტოგრაფიულ მაგიდასთან", // learn_more
                        "მოგზაურობა",                              // travel
                        "რჩეული",                                  // favorite
                        "ჩანართები",                               // tabs
                        "არჩევა",                                  // select
                        "შემდეგი პორტალი",                         // next
                        "გაუქმება",                                // cancel
                        "მოგზაურობა...",                           // travel_to
                        "უსახელო პორტალი",                        // unnamed
                        "სხვა პორტალი ჯერ არ იცით. ეწვიეთ პორტალებს ან წაიკითხეთ კარტოგრაფიული მაგიდა.", // empty_none
                        "ყველა ცნობილი პორტალი ახლოსაა (დამალულია).", // empty_hidden
                        "რჩეული პორტალები ჯერ არ არის.",           // empty_favorites
                        "ძიებას არცერთი პორტალი არ შეესაბამება.", // empty_search
                        "ახალი პორტალი: $1",                       // new
                        "პორტალი $1 გაქრა. ამოშლილია სიიდან.",    // gone
                        "აქ პორტალი აღარ არის. ამოშლილია სიიდან.", // missing
                        "მაგიდიდან ნასწავლი პორტალები: $1",        // table_learned
                        "მაგიდაზე ჩაწერილი ახალი პორტალები: $1",   // table_recorded
                        "ჩაწერილი პორტალები: $1",                  // table_count
                        "აირჩიეთ პორტალი რუკაზე",                 // map_hint
                        "დაწკაპუნება",                             // click
                        "მარჯვენა დაწკაპუნება",                    // right_click
                        "დალაგება: უახლოესი",                     // sort_nearest
                        "დალაგება: უშორესი",                      // sort_farthest
                        "იგნორირებული",                            // tab_ignored
                        "იგნორირება",                              // ignore
                        "იგნორირებული პორტალები არ არის.",          // empty_ignored
                        "$1 იგნორირებულია. ის იგნორირებულის ჩანართშია.", // ignored
                        "ორივე ბოლოს გადარქმევა",                  // rename_both
                        "მეორე პორტალი მიუწვდომელია: სახელი მხოლოდ ამას შეეცვალა.", // rename_failed
                        "გადარქმევა",                              // rename
                        "ეს პორტალი მიუწვდომელია: ეწვიეთ მას, რომ სახელი გადაარქვათ.", // rename_unreachable
                        "მხოლოდ პორტალები",                       // only_portals
                        "შუა დაწკაპუნება",                        // middle_click
                        "უსახელო პორტალები იგნორირებულია. ისინი „იგნორირებულის“ ჩანართზეა.", // ignored_unnamed
                        "პორტალების სახელები",                     // portal_names
                        "პორტალი $1 გაქრა, ამიტომ საწყის ადგილას დაბრუნდით. ამოშლილია სიიდან.", // returned
                    }
                },
                {
                    "Hindi", new[]
                    {
                        "पोर्टल",                                  // title
                        "यहाँ से: $1",                             // from
                        "खोजें...",                                // search
                        "सभी",                                     // tab_all
                        "पसंदीदा",                                  // tab_favorites
                        "क्रम: नाम",                                // sort_name
                        "नक्शा",                                   // map_view
                        "सूची",                                    // list_view
                        "बंद करें",                                // close
                        "ज्ञात पोर्टल: $1",                        // known
                        "पास में छिपे: $1",                        // hidden
                        "खोज करके या मानचित्र मेज़ पर और पोर्टल जानें", // learn_more
                        "यात्रा करें",                             // travel
                        "पसंदीदा बनाएँ",                           // favorite
                        "टैब",                                     // tabs
                        "चुनें",                                    // select
                        "अगला पोर्टल",                             // next
                        "रद्द करें",                               // cancel
                        "यहाँ जाएँ...",                            // travel_to
                        "बिना नाम का पोर्टल",                      // unnamed
                        "आप अभी कोई और पोर्टल नहीं जानते। पोर्टलों पर जाएँ या मानचित्र मेज़ पढ़ें।", // empty_none
                        "आपके जाने हुए सभी पोर्टल पास में हैं (छिपे हुए)।", // empty_hidden
                        "अभी कोई पसंदीदा पोर्टल नहीं है।",         // empty_favorites
                        "खोज से कोई पोर्टल मेल नहीं खाता।",        // empty_search
                        "नया पोर्टल: $1",                          // new
                        "पोर्टल $1 गायब हो गया। आपकी सूची से हटाया गया।", // gone
                        "यहाँ अब कोई पोर्टल नहीं है। आपकी सूची से हटाया गया।", // missing
                        "मेज़ से जाने गए पोर्टल: $1",              // table_learned
                        "मेज़ पर दर्ज नए पोर्टल: $1",               // table_recorded
                        "दर्ज पोर्टल: $1",                         // table_count
                        "नक्शे पर एक पोर्टल चुनें",                // map_hint
                        "क्लिक",                                   // click
                        "राइट-क्लिक",                              // right_click
                        "क्रम: सबसे पास",                         // sort_nearest
                        "क्रम: सबसे दूर",                         // sort_farthest
                        "अनदेखे",                                  // tab_ignored
                        "अनदेखा करें",                             // ignore
                        "कोई अनदेखा पोर्टल नहीं है।",              // empty_ignored
                        "$1 को अनदेखा किया गया है। यह अनदेखे टैब में है।", // ignored
                        "दोनों सिरों का नाम बदलें",                // rename_both
                        "दूसरा पोर्टल पहुँच से बाहर है: केवल इसी का नाम बदला गया।", // rename_failed
                        "नाम बदलें",                               // rename
                        "यह पोर्टल पहुँच से बाहर है: इसका नाम बदलने के लिए वहाँ जाएँ।", // rename_unreachable
                        "केवल पोर्टल",                             // only_portals
                        "मिडल-क्लिक",                              // middle_click
                        "बिना नाम वाले पोर्टल अनदेखे हैं। वे अनदेखे टैब में हैं।", // ignored_unnamed
                        "पोर्टल के नाम",                           // portal_names
                        "पोर्टल $1 गायब हो गया, इसलिए आप शुरुआती जगह पर लौट आए। आपकी सूची से हटाया गया।", // returned
                    }
                },
                {
                    "Thai", new[]
                    {
                        "พอร์ทัล",                                 // title
                        "จากที่นี่: $1",                           // from
                        "ค้นหา...",                                // search
                        "ทั้งหมด",                                 // tab_all
                        "รายการโปรด",                               // tab_favorites
                        "เรียง: ชื่อ",                             // sort_name
                        "แผนที่",                                  // map_view
                        "รายการ",                                  // list_view
                        "ปิด",                                     // close
                        "พอร์ทัลที่รู้จัก: $1",                    // known
                        "ซ่อนที่อยู่ใกล้: $1",                     // hidden
                        "เรียนรู้เพิ่มเติมด้วยการสำรวจหรือที่โต๊ะแผนที่", // learn_more
                        "เดินทาง",                                 // travel
                        "ชื่นชอบ",                                  // favorite
                        "แท็บ",                                    // tabs
                        "เลือก",                                    // select
                        "พอร์ทัลถัดไป",                             // next
                        "ยกเลิก",                                  // cancel
                        "เดินทางไปยัง...",                          // travel_to
                        "พอร์ทัลไม่มีชื่อ",                        // unnamed
                        "คุณยังไม่รู้จักพอร์ทัลอื่น ไปเยือนพอร์ทัลหรืออ่านโต๊ะแผนที่", // empty_none
                        "พอร์ทัลทั้งหมดที่คุณรู้จักอยู่ใกล้ๆ (ซ่อนอยู่)", // empty_hidden
                        "ยังไม่มีพอร์ทัลโปรด",                     // empty_favorites
                        "ไม่มีพอร์ทัลที่ตรงกับการค้นหา",            // empty_search
                        "พอร์ทัลใหม่: $1",                         // new
                        "พอร์ทัล $1 หายไปแล้ว นำออกจากรายการแล้ว", // gone
                        "ที่นี่ไม่มีพอร์ทัลแล้ว นำออกจากรายการแล้ว", // missing
                        "พอร์ทัลที่เรียนรู้จากโต๊ะ: $1",           // table_learned
                        "พอร์ทัลใหม่ที่บันทึกลงโต๊ะ: $1",           // table_recorded
                        "พอร์ทัลที่บันทึกไว้: $1",                  // table_count
                        "เลือกพอร์ทัลบนแผนที่",                     // map_hint
                        "คลิก",                                    // click
                        "คลิกขวา",                                 // right_click
                        "เรียง: ใกล้สุด",                          // sort_nearest
                        "เรียง: ไกลสุด",                           // sort_farthest
                        "ที่ละเว้น",                                // tab_ignored
                        "ละเว้น",                                  // ignore
                        "ไม่มีพอร์ทัลที่ละเว้น",                   // empty_ignored
                        "$1 ถูกละเว้นแล้ว อยู่ในแท็บที่ละเว้น",     // ignored
                        "เปลี่ยนชื่อทั้งสองฝั่ง",                  // rename_both
                        "พอร์ทัลอีกฝั่งอยู่นอกระยะ: เปลี่ยนชื่อเฉพาะฝั่งนี้", // rename_failed
                        "เปลี่ยนชื่อ",                              // rename
                        "พอร์ทัลนี้อยู่นอกระยะ: ไปที่พอร์ทัลเพื่อเปลี่ยนชื่อ", // rename_unreachable
                        "เฉพาะพอร์ทัล",                            // only_portals
                        "คลิกกลาง",                                // middle_click
                        "พอร์ทัลที่ไม่มีชื่อถูกละเว้น อยู่ในแท็บที่ละเว้น", // ignored_unnamed
                        "ชื่อพอร์ทัล",                             // portal_names
                        "พอร์ทัล $1 หายไปแล้ว คุณจึงกลับมาที่จุดเริ่มต้น นำออกจากรายการแล้ว", // returned
                    }
                },
                {
                    "Chinese", new[]
                    {
                        "传送门",                                  // title
                        "出发地:$1",                               // from
                        "搜索...",                                 // search
                        "全部",                                    // tab_all
                        "收藏",                                    // tab_favorites
                        "排序:名称",                               // sort_name
                        "地图",                                    // map_view
                        "列表",                                    // list_view
                        "关闭",                                    // close
                        "已知传送门:$1",                           // known
                        "附近已隐藏:$1",                           // hidden
                        "通过探索或在制图台了解更多",               // learn_more
                        "传送",                                    // travel
                        "收藏",                                    // favorite
                        "标签页",                                  // tabs
                        "选择",                                    // select
                        "下一个传送门",                             // next
                        "取消",                                    // cancel
                        "传送到...",                               // travel_to
                        "未命名传送门",                             // unnamed
                        "你还不知道其他传送门。去探访传送门,或阅读制图台。", // empty_none
                        "你知道的传送门都在附近(已隐藏)。",         // empty_hidden
                        "还没有收藏的传送门。",                     // empty_favorites
                        "没有符合搜索的传送门。",                   // empty_search
                        "新传送门:$1",                             // new
                        "传送门 $1 已消失。已从列表中移除。",       // gone
                        "这里已经没有传送门了。已从列表中移除。",   // missing
                        "从制图台了解的传送门:$1",                 // table_learned
                        "记录到制图台的新传送门:$1",               // table_recorded
                        "已记录的传送门:$1",                       // table_count
                        "在地图上选择一个传送门",                   // map_hint
                        "点击",                                    // click
                        "右键点击",                                // right_click
                        "排序:最近",                               // sort_nearest
                        "排序:最远",                               // sort_farthest
                        "已忽略",                                  // tab_ignored
                        "忽略",                                    // ignore
                        "没有已忽略的传送门。",                     // empty_ignored
                        "已忽略 $1,可在“已忽略”标签页中找到。",    // ignored
                        "重命名两端",                             // rename_both
                        "另一端传送门不可达:只重命名了这一个。",   // rename_failed
                        "重命名",                                  // rename
                        "此传送门不在范围内：前往该传送门后才能重命名。", // rename_unreachable
                        "仅传送门",                                // only_portals
                        "中键单击",                                // middle_click
                        "未命名的传送门已忽略，可在“已忽略”标签页中找到。", // ignored_unnamed
                        "传送门名称",                              // portal_names
                        "传送门 $1 已消失，你已返回出发点。已从列表中移除。", // returned
                    }
                },
                {
                    "Chinese_Trad", new[]
                    {
                        "傳送門",                                  // title
                        "出發地:$1",                               // from
                        "搜尋...",                                 // search
                        "全部",                                    // tab_all
                        "收藏",                                    // tab_favorites
                        "排序:名稱",                               // sort_name
                        "地圖",                                    // map_view
                        "列表",                                    // list_view
                        "關閉",                                    // close
                        "已知傳送門:$1",                           // known
                        "附近已隱藏:$1",                           // hidden
                        "透過探索或在製圖桌了解更多",               // learn_more
                        "傳送",                                    // travel
                        "收藏",                                    // favorite
                        "分頁",                                    // tabs
                        "選擇",                                    // select
                        "下一個傳送門",                             // next
                        "取消",                                    // cancel
                        "傳送到...",                               // travel_to
                        "未命名傳送門",                             // unnamed
                        "你還不知道其他傳送門。去探訪傳送門,或閱讀製圖桌。", // empty_none
                        "你知道的傳送門都在附近(已隱藏)。",         // empty_hidden
                        "還沒有收藏的傳送門。",                     // empty_favorites
                        "沒有符合搜尋的傳送門。",                   // empty_search
                        "新傳送門:$1",                             // new
                        "傳送門 $1 已消失。已從清單中移除。",       // gone
                        "這裡已經沒有傳送門了。已從清單中移除。",   // missing
                        "從製圖桌了解的傳送門:$1",                 // table_learned
                        "記錄到製圖桌的新傳送門:$1",               // table_recorded
                        "已記錄的傳送門:$1",                       // table_count
                        "在地圖上選擇一個傳送門",                   // map_hint
                        "點擊",                                    // click
                        "右鍵點擊",                                // right_click
                        "排序:最近",                               // sort_nearest
                        "排序:最遠",                               // sort_farthest
                        "已忽略",                                  // tab_ignored
                        "忽略",                                    // ignore
                        "沒有已忽略的傳送門。",                     // empty_ignored
                        "已忽略 $1,可在「已忽略」分頁中找到。",    // ignored
                        "重新命名兩端",                           // rename_both
                        "另一端傳送門無法觸及:只重新命名了這一個。", // rename_failed
                        "重新命名",                                // rename
                        "此傳送門不在範圍內：前往該傳送門後才能重新命名。", // rename_unreachable
                        "僅傳送門",                                // only_portals
                        "中鍵點擊",                                // middle_click
                        "未命名的傳送門已忽略，可在「已忽略」分頁中找到。", // ignored_unnamed
                        "傳送門名稱",                              // portal_names
                        "傳送門 $1 已消失，你已返回出發點。已從清單中移除。", // returned
                    }
                },
                {
                    "Japanese", new[]
                    {
                        "ポータル",                                 // title
                        "出発地:$1",                               // from
                        "検索...",                                 // search
                        "すべて",                                   // tab_all
                        "お気に入り",                               // tab_favorites
                        "並び順:名前",                             // sort_name
                        "マップ",                                  // map_view
                        "リスト",                                   // list_view
                        "閉じる",                                  // close
                        "既知のポータル:$1",                       // known
                        "近くで非表示:$1",                         // hidden
                        "探索するか製図台でさらに覚えましょう",     // learn_more
                        "移動",                                    // travel
                        "お気に入り",                               // favorite
                        "タブ",                                    // tabs
                        "選択",                                    // select
                        "次のポータル",                             // next
                        "キャンセル",                               // cancel
                        "移動先...",                               // travel_to
                        "名前のないポータル",                        // unnamed
                        "まだ他のポータルを知りません。ポータルを訪れるか、製図台を読んでください。", // empty_none
                        "知っているポータルはすべて近くにあります(非表示)。", // empty_hidden
                        "お気に入りのポータルはまだありません。",     // empty_favorites
                        "検索に一致するポータルはありません。",       // empty_search
                        "新しいポータル:$1",                       // new
                        "ポータル $1 は消えました。リストから削除しました。", // gone
                        "ここにはもうポータルがありません。リストから削除しました。", // missing
                        "製図台から覚えたポータル:$1",             // table_learned
                        "製図台に記録した新しいポータル:$1",       // table_recorded
                        "記録済みのポータル:$1",                   // table_count
                        "マップでポータルを選んでください",         // map_hint
                        "クリック",                                // click
                        "右クリック",                              // right_click
                        "並び順:近い順",                           // sort_nearest
                        "並び順:遠い順",                           // sort_farthest
                        "無視中",                                  // tab_ignored
                        "無視",                                    // ignore
                        "無視しているポータルはありません。",       // empty_ignored
                        "$1 を無視しました。「無視中」タブにあります。", // ignored
                        "両端の名前を変更",                         // rename_both
                        "もう一方のポータルに届きません:このポータルだけ名前を変更しました。", // rename_failed
                        "名前を変更",                              // rename
                        "このポータルは範囲外です。名前を変更するには訪れてください。", // rename_unreachable
                        "ポータルのみ",                            // only_portals
                        "中クリック",                              // middle_click
                        "名前のないポータルは無視されます。「無視中」タブにあります。", // ignored_unnamed
                        "ポータル名",                              // portal_names
                        "ポータル $1 は消えたため、出発地点に戻りました。リストから削除しました。", // returned
                    }
                },
                {
                    "Korean", new[]
                    {
                        "포털",                                    // title
                        "출발지: $1",                              // from
                        "검색...",                                 // search
                        "전체",                                    // tab_all
                        "즐겨찾기",                                 // tab_favorites
                        "정렬: 이름",                              // sort_name
                        "지도",                                    // map_view
                        "목록",                                    // list_view
                        "닫기",                                    // close
                        "알려진 포털: $1",                         // known
                        "근처 숨김: $1",                           // hidden
                        "탐험하거나 지도 제작대에서 더 알아보세요", // learn_more
                        "이동",                                    // travel
                        "즐겨찾기",                                 // favorite
                        "탭",                                      // tabs
                        "선택",                                    // select
                        "다음 포털",                               // next
                        "취소",                                    // cancel
                        "이동할 곳...",                            // travel_to
                        "이름 없는 포털",                          // unnamed
                        "아직 다른 포털을 모릅니다. 포털을 방문하거나 지도 제작대를 읽으세요.", // empty_none
                        "알고 있는 포털이 모두 근처에 있습니다(숨김).", // empty_hidden
                        "아직 즐겨찾기한 포털이 없습니다.",         // empty_favorites
                        "검색과 일치하는 포털이 없습니다.",         // empty_search
                        "새 포털: $1",                             // new
                        "포털 $1이(가) 사라졌습니다. 목록에서 제거했습니다.", // gone
                        "여기에는 더 이상 포털이 없습니다. 목록에서 제거했습니다.", // missing
                        "제작대에서 알게 된 포털: $1",             // table_learned
                        "제작대에 기록한 새 포털: $1",             // table_recorded
                        "기록된 포털: $1",                         // table_count
                        "지도에서 포털을 선택하세요",               // map_hint
                        "클릭",                                    // click
                        "오른쪽 클릭",                             // right_click
                        "정렬: 가까운 순",                         // sort_nearest
                        "정렬: 먼 순",                             // sort_farthest
                        "무시됨",                                  // tab_ignored
                        "무시",                                    // ignore
                        "무시한 포털이 없습니다.",                 // empty_ignored
                        "$1을(를) 무시합니다. 무시됨 탭에 있습니다.", // ignored
                        "양쪽 이름 바꾸기",                        // rename_both
                        "다른 포털에 닿을 수 없어 이 포털만 이름을 바꿨습니다.", // rename_failed
                        "이름 변경",                               // rename
                        "이 포털은 범위 밖에 있습니다. 이름을 바꾸려면 방문하세요.", // rename_unreachable
                        "포털만",                                  // only_portals
                        "가운데 클릭",                             // middle_click
                        "이름 없는 포털은 무시됩니다. 무시됨 탭에 있습니다.", // ignored_unnamed
                        "포털 이름",                               // portal_names
                        "포털 $1이(가) 사라져 출발 지점으로 돌아왔습니다. 목록에서 제거했습니다.", // returned
                    }
                },
            };
    }
}
