/*
 * Loads a language's translations and credits from Resources and looks up text by key. Init reads
 * a text asset named after the language, splits each line with SplitUnlessInContainer, and stores
 * the first field as key and the second as translation. Translate then returns the stored text, or
 * the key itself when none exists.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Localization class that helps localize data.
/// </summary>
public static class Localization
{
    static Dictionary<string, string> translationMatrix = new Dictionary<string, string>();

    static string credits = string.Empty;

    const string creditsPrefix = "Credits_";

    public static void Init(string language)
    {
        // Language csv file localization files parsing
        var textAsset = UnityEngine.Resources.Load<UnityEngine.TextAsset>(language);
        var lines = textAsset.text.Split('\n');

        // Credits text parsing
        credits = (UnityEngine.Resources.Load(creditsPrefix + language, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset).text;

        for (int k = 0; k < lines.Length; k++)
        {
            var elems = lines[k].SplitUnlessInContainer(',', '"');

            // Lines with fewer than two fields, such as blank lines, are skipped, and fields past
            // the second are ignored.
            if (elems.Count < 2)
            {
                continue;
            }

            // The literal two characters backslash and n in the file become real line breaks.
            var translation = elems[1].Replace("\\n", "\n");

            // A repeated key, or a second Init call, overwrites the earlier translation.
            if (translationMatrix.ContainsKey(elems[0]))
            {
                translationMatrix[elems[0]] = translation;
            }
            else
            {
                translationMatrix.Add(elems[0], translation);
            }
        }
    }

    public static string Translate(string entry)
    {
        if (entry.Length == 0)
        {
            return string.Empty;
        }

        if (translationMatrix.ContainsKey(entry))
        {
            return translationMatrix[entry];
        }

        return entry;
    }

    public static string GetTranslatedCredits()
    {
        return credits;
    }

    /// <summary>
    /// Does not split in the container, split with the matching container before and after the split char
    /// </summary>
    public static List<string> SplitUnlessInContainer(this string st, char split, char container)
    {
        if (st.Length == 0)
        {
            return new List<string>();
        }

        var ret = new List<string>();
        // Split characters at either end are trimmed first, so a leading or trailing comma yields
        // no empty field.
        st = st.Trim(split);
        if (st.IndexOf(split) < 0)
        {
            if (st[0] == container && st[st.Length - 1] == container)
            {
                ret.Add(st.Substring(1, st.Length - 2));
            }
            else
            {
                ret.Add(st);
            }
        }
        else
        {
            var skipThis = false;
            var last = -1;

            for (int i = 0; i < st.Length; i++)
            {
                if (st[i] == container)
                {
                    skipThis = !skipThis;
                }
                else if (!skipThis && st[i] == split)
                {
                    // Example: for _Ok,"Okay, sure" the first comma gives "_Ok,", which is trimmed
                    // to _Ok. The quoted comma is skipped, and the tail becomes Okay, sure once
                    // the quotes are removed.
                    var temp = st.Substring(last + 1, i - last);
                    if (temp.Length > 0)
                        ret.Add(temp.Trim(split).Replace(container.ToString(), string.Empty));
                    last = i;
                }
            }

            ret.Add(st.Substring(last + 1).Replace(container.ToString(), string.Empty));
        }

        return ret;
    }
}
