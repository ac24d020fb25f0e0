// Stand-in for kernel32.dll GetPrivateProfileString / WritePrivateProfileString (the Windows INI
// file API), which cannot be loaded on Linux: a managed INI reader and writer with the same
// parameters and results. Section and key names compare without letter case, as on Windows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Kernel32Ini
{
    public static class PrivateProfile
    {
        /// <summary>
        /// Writes key=value into [section], creating the file, section or key as needed. A null key
        /// deletes the section, a null value deletes the key. Returns 0 on failure, else 1.
        /// </summary>
        public static uint WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName)
        {
            if (lpAppName == null || lpFileName == null)
            {
                return 0;
            }
            try
            {
                List<string> lines = File.Exists(lpFileName) ? new List<string>(File.ReadAllLines(lpFileName, Encoding.Default)) : new List<string>();
                int start = FindSection(lines, lpAppName);
                if (start < 0)
                {
                    if (lpKeyName == null || lpString == null)
                    {
                        return 1;
                    }
                    lines.Add("[" + lpAppName + "]");
                    lines.Add(lpKeyName + "=" + lpString);
                }
                else
                {
                    int end = start + 1;
                    while (end < lines.Count && !lines[end].TrimStart().StartsWith("[", StringComparison.Ordinal))
                    {
                        end++;
                    }
                    if (lpKeyName == null)
                    {
                        lines.RemoveRange(start, end - start);
                    }
                    else
                    {
                        int key = FindKey(lines, start + 1, end, lpKeyName);
                        if (lpString == null)
                        {
                            if (key >= 0)
                            {
                                lines.RemoveAt(key);
                            }
                        }
                        else if (key >= 0)
                        {
                            lines[key] = lpKeyName + "=" + lpString;
                        }
                        else
                        {
                            while (end > start + 1 && lines[end - 1].Trim().Length == 0)
                            {
                                end--;
                            }
                            lines.Insert(end, lpKeyName + "=" + lpString);
                        }
                    }
                }
                File.WriteAllLines(lpFileName, lines.ToArray(), Encoding.Default);
                return 1;
            }
            catch (IOException)
            {
                return 0;
            }
            catch (UnauthorizedAccessException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Copies the value of key in [section] (or lpDefault when absent) into lpReturnedString,
        /// cut to nSize - 1 characters, and returns the number of characters copied.
        /// </summary>
        public static int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName)
        {
            string value = lpDefault ?? string.Empty;
            // A null lpAppName or lpKeyName gives lpDefault here, whereas the Windows function
            // fills the buffer with all section names, or all key names of the section, each ended
            // by a null character.
            if (lpAppName != null && lpKeyName != null && lpFileName != null && File.Exists(lpFileName))
            {
                List<string> lines = new List<string>(File.ReadAllLines(lpFileName, Encoding.Default));
                int start = FindSection(lines, lpAppName);
                if (start >= 0)
                {
                    int end = start + 1;
                    while (end < lines.Count && !lines[end].TrimStart().StartsWith("[", StringComparison.Ordinal))
                    {
                        end++;
                    }
                    int key = FindKey(lines, start + 1, end, lpKeyName);
                    if (key >= 0)
                    {
                        value = lines[key].Substring(lines[key].IndexOf('=') + 1).Trim();
                        if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                        {
                            value = value.Substring(1, value.Length - 2);
                        }
                    }
                }
            }
            if (nSize <= 0)
            {
                return 0;
            }
            if (value.Length > nSize - 1)
            {
                value = value.Substring(0, nSize - 1);
            }
            lpReturnedString.Length = 0;
            lpReturnedString.Append(value);
            return value.Length;
        }

        private static int FindSection(List<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                string t = lines[i].Trim();
                if (t.StartsWith("[", StringComparison.Ordinal) && t.EndsWith("]", StringComparison.Ordinal) &&
                    string.Equals(t.Substring(1, t.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        private static int FindKey(List<string> lines, int from, int to, string key)
        {
            for (int i = from; i < to; i++)
            {
                int eq = lines[i].IndexOf('=');
                if (eq > 0 && string.Equals(lines[i].Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
