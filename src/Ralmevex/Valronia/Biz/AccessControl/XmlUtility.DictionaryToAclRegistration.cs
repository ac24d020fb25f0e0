/*
 * Turns stored access-control settings into AclRegistration entries, looks up a user's stored key,
 * parses numbers and merges lists of access restrictions. ConvertDictionaryToAclRegistration works
 * in three passes. It first finds which functions are supported from supportlist, then reads
 * on/off values from dict, and finally emits one entry per supported function with its allowed
 * values and current value. The color, copy color and USB color entries depend on their parent
 * function's values, so both earlier passes must finish before any entry is built.
 * MergeAccessRestriction changes its first list in place. All names and values come from the
 * Resources string table and are compared as exact, case-sensitive strings.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.AccessControl.Properties;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    public partial class XmlUtility
    {
        /// <summary>
        /// Returns a new list and never adds to either input. A null supportlist means every
        /// function is supported, and a null dict leaves every function at its default. With both
        /// null, the result holds twelve entries, all with the value on. Entries are always added
        /// in this order: print, color, scan to email, scan to server, fax, scan to USB memory,
        /// copy, copy color, USB print, USB color, scan to IFax, scan to fax server.
        /// </summary>
        public List<AclRegistration> ConvertDictionaryToAclRegistration(Dictionary<string, string> dict, List<AclRegistration> supportlist)
        {
            List<AclRegistration> acls = new List<AclRegistration>();
            // Support flags are set in the first pass. A function whose flag stays false gets no
            // entry in the result, whatever dict says about it.
            bool printSupport = false;
            bool colorSupport = false;
            bool monoPrintSupport = false;
            bool emailSupport = false;
            bool serverSupporl = false;
            bool faxSupport = false;
            bool usbSupport = false;
            bool copySupport = false;
            bool copyColorSupport = false;
            bool usbPrintSupport = false;
            bool usbColorSupport = false;
            bool ifaxSupport = false;
            bool faxServerSupport = false;

            // Requested values are set in the second pass. Each starts on, and only an exact off
            // value in dict turns it off, so a missing key or any other string leaves it on.
            // colorMono starts false because only an explicit mono value selects it.
            bool print = true;
            bool color = true;
            bool colorMono = false;
            bool scanToEmail = true;
            bool scanToServer = true;
            bool fax = true;
            bool scanToUSBMemory = true;
            bool copy = true;
            bool copyColor = true;
            bool usbPrint = true;
            bool usbColor = true;
            bool scanToIFax = true;
            bool scanToFaxServer = true;

            // With no support list, every function is treated as supported, including mono
            // printing.
            if (supportlist == null)
            {
                printSupport = true; colorSupport = true; monoPrintSupport = true; emailSupport = true; 
                serverSupporl = true; faxSupport = true; usbSupport = true; copySupport = true; copyColorSupport = true; 
                usbPrintSupport = true; usbColorSupport = true; ifaxSupport = true; faxServerSupport = true;
            }
            else
            {
                // A function counts as supported when supportlist holds an entry whose GetName
                // matches its resource name. Only the presence of that entry matters; its value is
                // not read.
                if (supportlist.Exists(delegate(AclRegistration r)
                {
                    return r.GetName() == Resources.STR_PRINT;
                }))
                {
                    printSupport = true;
                }
                // The color entry itself is kept, not just a yes or no, because mono support is
                // read from its possible values. A color entry without the mono value gives color
                // support but not mono support.
                AclRegistration colorAcl = supportlist.Find(delegate(AclRegistration r)
                {
                    return r.GetName() == Resources.STR_COLOR;
                });
                if (colorAcl != null)
                {
                    colorSupport = true;
                    if (colorAcl.GetPossibleValues().Exists(delegate(string s)
                    {
                        return s == Resources.STR_MONO;
                    }))
                    {
                        monoPrintSupport = true;
                    }
                }
                if (supportlist.Exists(delegate(AclRegistration r)
                {
                    return r.GetName() == Resources.STR_SCANTOEMAIL;
                }))
                {
                    emailSupport = true;
                }
                if (supportlist.Exists(delegate(AclRegistration r)
                {
                    return r.GetName() == Resources.STR_SCANTOSERVER;
                }))
                {
                    serverSupporl = true;
                }
                if (supportlist.Exists(delegate(AclRegistration r)
                {
                    return r.GetName() == Resources.STR_FAX;
                }))
                {
                    faxSupport = true;
                }
                if (supportlist.Exists(delegate(AclRegistration r)
                {
                    return r.GetName() == Resources.STR_SCANTOUSBMEMORY;
                }))
                {
                    usbSupport = true;
                }
                if (supportlist.Exists(delegate(AclRegistration r)
                {
                    return r.GetName() == Resources.STR_COPY;
                }))
                {
                    copySupport = true;
                }
                if (supportlist.Exists(delegate(AclRegistration r)
                {
                    return r.GetName() == Resources.STR_COPYCOLOR;
                }))
                {
                    copyColorSupport = true;
                }
                if (supportlist.Exists(delegate(AclRegistration r)
                {
                    return r.GetName() == Resources.STR_USBPRINT;
                }))
                {
                    usbPrintSupport = true;
                }
                if (supportlist.Exists(delegate(AclRegistration r)
                {
                    return r.GetName() == Resources.STR_USBCOLOR;
                }))
                {
                    usbColorSupport = true;
                }
                if (supportlist.Exists(delegate(AclRegistration r)
                {
                    return r.GetName() == Resources.STR_SCANTOIFAX;
                }))
                {
                    ifaxSupport = true;
                }
                if (supportlist.Exists(delegate(AclRegistration r)
                {
                    return r.GetName() == Resources.STR_SCANTOFAXSERVER;
                }))
                {
                    faxServerSupport = true;
                }
            }

            if (dict != null)
            {
                // The print value is read from the print key, or from the PC-print key only when
                // the print key is absent. If both are present, the PC-print value is ignored, so
                // input written under either name can be read back.
                if (dict.ContainsKey(Resources.STR_PRINT))
                {
                    if (dict[Resources.STR_PRINT] == Resources.STR_OFF)
                    {
                        print = false;
                    }
                }
                else if (dict.ContainsKey(Resources.STR_PCPRINT))
                {
                    if (dict[Resources.STR_PCPRINT] == Resources.STR_OFF)
                    {
                        print = false;
                    }
                }
                // Color has three outcomes. The mono value sets colorMono and turns color off, the
                // on value keeps color on, and any other string, including off, turns color off
                // without setting colorMono. The PC-print-color key is read only when the color
                // key is missing.
                if (dict.ContainsKey(Resources.STR_COLOR))
                {
                    if (dict[Resources.STR_COLOR] == Resources.STR_MONO)
                    {
                        color = false;
                        colorMono = true;
                    }
                    else if (dict[Resources.STR_COLOR] != Resources.STR_ON)
                    {
                        color = false;
                    }
                }
                else if (dict.ContainsKey(Resources.STR_PCPRINTCOLOR))
                {
                    if (dict[Resources.STR_PCPRINTCOLOR] == Resources.STR_MONO)
                    {
                        color = false;
                        colorMono = true;
                    }
                    else if (dict[Resources.STR_PCPRINTCOLOR] != Resources.STR_ON)
                    {
                        color = false;
                    }
                }
                // The remaining functions share one rule: only an exact match with the off value
                // turns them off, and each is read under a single key with no fallback name.
                if (dict.ContainsKey(Resources.STR_SCANTOEMAIL))
                {
                    if (dict[Resources.STR_SCANTOEMAIL] == Resources.STR_OFF)
                    {
                        scanToEmail = false;
                    }
                }
                if (dict.ContainsKey(Resources.STR_SCANTOSERVER))
                {
                    if (dict[Resources.STR_SCANTOSERVER] == Resources.STR_OFF)
                    {
                        scanToServer = false;
                    }
                }
                if (dict.ContainsKey(Resources.STR_FAX))
                {
                    if (dict[Resources.STR_FAX] == Resources.STR_OFF)
                    {
                        fax = false;
                    }
                }
                if (dict.ContainsKey(Resources.STR_SCANTOUSBMEMORY))
                {
                    if (dict[Resources.STR_SCANTOUSBMEMORY] == Resources.STR_OFF)
                    {
                        scanToUSBMemory = false;
                    }
                }
                if (dict.ContainsKey(Resources.STR_COPY))
                {
                    if (dict[Resources.STR_COPY] == Resources.STR_OFF)
                    {
                        copy = false;
                    }
                }
                if (dict.ContainsKey(Resources.STR_COPYCOLOR))
                {
                    if (dict[Resources.STR_COPYCOLOR] == Resources.STR_OFF)
                    {
                        copyColor = false;
                    }
                }
                if (dict.ContainsKey(Resources.STR_USBPRINT))
                {
                    if (dict[Resources.STR_USBPRINT] == Resources.STR_OFF)
                    {
                        usbPrint = false;
                    }
                }
                if (dict.ContainsKey(Resources.STR_USBCOLOR))
                {
                    if (dict[Resources.STR_USBCOLOR] == Resources.STR_OFF)
                    {
                        usbColor = false;
                    }
                }
                if (dict.ContainsKey(Resources.STR_SCANTOIFAX))
                {
                    if (dict[Resources.STR_SCANTOIFAX] == Resources.STR_OFF)
                    {
                        scanToIFax = false;
                    }
                }
                if (dict.ContainsKey(Resources.STR_SCANTOFAXSERVER))
                {
                    if (dict[Resources.STR_SCANTOFAXSERVER] == Resources.STR_OFF)
                    {
                        scanToFaxServer = false;
                    }
                }
            }

            // The print entry's name depends on copy support: with copy supported it is named PC
            // print, otherwise plain print. The color entry below follows the same rule with
            // copy-color support. The print entry only allows on and off.
            if (printSupport)
            {
                AclRegistration printAcl = new AclRegistration();
                if (copySupport)
                {
                    printAcl.SetName(Resources.STR_PCPRINT);
                }
                else
                {
                    printAcl.SetName(Resources.STR_PRINT);
                }
                List<string> strings = new List<string>() { Resources.STR_ON, Resources.STR_OFF };
                printAcl.SetPossibleValues(strings);
                if (print)
                {
                    printAcl.SetValue(Resources.STR_ON);
                }
                else
                {
                    printAcl.SetValue(Resources.STR_OFF);
                }
                acls.Add(printAcl);
            }
            // The color entry allows three values, on, off and mono, unlike every other entry,
            // which allows only on and off.
            if (colorSupport || monoPrintSupport)
            {
                AclRegistration colorAcl = new AclRegistration();
                if (copyColorSupport)
                {
                    colorAcl.SetName(Resources.STR_PCPRINTCOLOR);
                }
                else
                {
                    colorAcl.SetName(Resources.STR_COLOR);
                }
                List<string> value = new List<string>() { Resources.STR_ON, Resources.STR_OFF, Resources.STR_MONO };
                colorAcl.SetPossibleValues(value);
                // The branch order decides the value. If print is supported and turned off, color
                // reports on whatever dict says about color. Otherwise mono is chosen when mono is
                // supported, color is off, and either mono was asked for or color itself is
                // unsupported. Example: with full support, dict color=mono gives mono, but adding
                // print=off gives on. With a support list whose color entry lacks mono, color=mono
                // falls through to off.
                if (printSupport && !print)
                {
                    colorAcl.SetValue(Resources.STR_ON);
                }
                else if (monoPrintSupport && !color && (colorMono || !colorSupport))
                {
                    colorAcl.SetValue(Resources.STR_MONO);
                }
                else if (colorSupport && (color == true))
                {
                    colorAcl.SetValue(Resources.STR_ON);
                }
                else
                {
                    colorAcl.SetValue(Resources.STR_OFF);
                }
                acls.Add(colorAcl);
            }
            // Each single-value function from here on gets an entry named after its resource
            // string, allowing on and off, with the value taken straight from its flag.
            if (emailSupport)
            {
                AclRegistration scanToEmailAcl = new AclRegistration();
                scanToEmailAcl.SetName(Resources.STR_SCANTOEMAIL);
                List<string> value = new List<string>() { Resources.STR_ON, Resources.STR_OFF };
                scanToEmailAcl.SetPossibleValues(value);
                if (scanToEmail == true)
                {
                    scanToEmailAcl.SetValue(Resources.STR_ON);
                }
                else
                {
                    scanToEmailAcl.SetValue(Resources.STR_OFF);
                }
                acls.Add(scanToEmailAcl);
            }
            if (serverSupporl)
            {
                AclRegistration scanToServerAcl = new AclRegistration();
                scanToServerAcl.SetName(Resources.STR_SCANTOSERVER);
                List<string> value = new List<string>() { Resources.STR_ON, Resources.STR_OFF };
                scanToServerAcl.SetPossibleValues(value);
                if (scanToServer == true)
                {
                    scanToServerAcl.SetValue(Resources.STR_ON);
                }
                else
                {
                    scanToServerAcl.SetValue(Resources.STR_OFF);
                }
                acls.Add(scanToServerAcl);
            }
            if (faxSupport)
            {
                AclRegistration faxAcl = new AclRegistration();
                faxAcl.SetName(Resources.STR_FAX);
                List<string> value = new List<string>() { Resources.STR_ON, Resources.STR_OFF };
                faxAcl.SetPossibleValues(value);
                if (fax == true)
                {
                    faxAcl.SetValue(Resources.STR_ON);
                }
                else
                {
                    faxAcl.SetValue(Resources.STR_OFF);
                }
                acls.Add(faxAcl);
            }
            if (usbSupport)
            {
                AclRegistration usbAcl = new AclRegistration();
                usbAcl.SetName(Resources.STR_SCANTOUSBMEMORY);
                List<string> value = new List<string>() { Resources.STR_ON, Resources.STR_OFF };
                usbAcl.SetPossibleValues(value);
                if (scanToUSBMemory == true)
                {
                    usbAcl.SetValue(Resources.STR_ON);
                }
                else
                {
                    usbAcl.SetValue(Resources.STR_OFF);
                }
                acls.Add(usbAcl);
            }
            if (copySupport)
            {
                AclRegistration copyAcl = new AclRegistration();
                copyAcl.SetName(Resources.STR_COPY);
                List<string> value = new List<string>() { Resources.STR_ON, Resources.STR_OFF };
                copyAcl.SetPossibleValues(value);
                if (copy == true)
                {
                    copyAcl.SetValue(Resources.STR_ON);
                }
                else
                {
                    copyAcl.SetValue(Resources.STR_OFF);
                }
                acls.Add(copyAcl);
            }
            // Like print color, a supported copy function that is turned off forces copy color to
            // on; otherwise the copy-color flag decides. Example: with both supported, dict
            // copy=off and copycolor=off gives copy off and copy color on. When copy is
            // unsupported, only copycolor matters.
            if (copyColorSupport)
            {
                AclRegistration copyColorAcl = new AclRegistration();
                copyColorAcl.SetName(Resources.STR_COPYCOLOR);
                List<string> value = new List<string>() { Resources.STR_ON, Resources.STR_OFF };
                copyColorAcl.SetPossibleValues(value);
                if (copySupport && !copy)
                {
                    copyColorAcl.SetValue(Resources.STR_ON);
                }
                else if (copyColor == true)
                {
                    copyColorAcl.SetValue(Resources.STR_ON);
                }
                else
                {
                    copyColorAcl.SetValue(Resources.STR_OFF);
                }
                acls.Add(copyColorAcl);
            }
            if (usbPrintSupport)
            {
                AclRegistration usbPrintAcl = new AclRegistration();
                usbPrintAcl.SetName(Resources.STR_USBPRINT);
                List<string> value = new List<string>() { Resources.STR_ON, Resources.STR_OFF };
                usbPrintAcl.SetPossibleValues(value);
                if (usbPrint == true)
                {
                    usbPrintAcl.SetValue(Resources.STR_ON);
                }
                else
                {
                    usbPrintAcl.SetValue(Resources.STR_OFF);
                }
                acls.Add(usbPrintAcl);
            }
            // USB color follows the same rule against USB print. A supported USB print that is
            // turned off forces USB color on; otherwise usbColor decides.
            if (usbColorSupport)
            {
                AclRegistration usbColorAcl = new AclRegistration();
                usbColorAcl.SetName(Resources.STR_USBCOLOR);
                List<string> value = new List<string>() { Resources.STR_ON, Resources.STR_OFF };
                usbColorAcl.SetPossibleValues(value);
                if (usbPrintSupport && !usbPrint)
                {
                    usbColorAcl.SetValue(Resources.STR_ON);
                }
                else if (usbColor == true)
                {
                    usbColorAcl.SetValue(Resources.STR_ON);
                }
                else
                {
                    usbColorAcl.SetValue(Resources.STR_OFF);
                }
                acls.Add(usbColorAcl);
            }
            if (ifaxSupport)
            {
                AclRegistration ifaxAcl = new AclRegistration();
                ifaxAcl.SetName(Resources.STR_SCANTOIFAX);
                List<string> value = new List<string>() { Resources.STR_ON, Resources.STR_OFF };
                ifaxAcl.SetPossibleValues(value);
                if (scanToIFax == true)
                {
                    ifaxAcl.SetValue(Resources.STR_ON);
                }
                else
                {
                    ifaxAcl.SetValue(Resources.STR_OFF);
                }
                acls.Add(ifaxAcl);
            }
            if (faxServerSupport)
            {
                AclRegistration faxServerAcl = new AclRegistration();
                faxServerAcl.SetName(Resources.STR_SCANTOFAXSERVER);
                List<string> value = new List<string>() { Resources.STR_ON, Resources.STR_OFF };
                faxServerAcl.SetPossibleValues(value);
                if (scanToFaxServer == true)
                {
                    faxServerAcl.SetValue(Resources.STR_ON);
                }
                else
                {
                    faxServerAcl.SetValue(Resources.STR_OFF);
                }
                acls.Add(faxServerAcl);
            }
            // The list may be empty when supportlist is non-null but names none of the known
            // functions.
            return acls;
        }

        /// <summary>
        /// Returns the AuthKey of the first login account of the user found by uid through the
        /// UserFactory instance. It returns null when that user's account list is null or empty.
        /// When a user has several accounts, only the first is read.
        /// </summary>
        public String GetUserPassword(int uid, string username)
        {
            List<Common.User.LoginAccount> loginAccount = Common.User.UserFactory.GetInstance().GetComponent().GetUser(uid).GetLoginAccount();
            
            // Both a null list and an empty list give null, so callers cannot tell them apart.
            if (loginAccount == null || loginAccount.Count == 0)
            {
                return null;
            }

            return loginAccount[0].AuthKey;
        }
        /// <summary>
        /// Parses st as a double and returns 0 for null or empty input. A string of only spaces is
        /// not empty, so it reaches double.Parse, which throws FormatException for it, as it does
        /// for any text that is not a number.
        /// </summary>
        public double ParseStringToDouble(string st)
        {
            double res = 0;
            if (st != null && !st.Equals(string.Empty))
            {
                // A newly built NumberFormatInfo uses invariant symbols: '.' is the decimal
                // separator and ',' is the group separator, whatever the current culture. For
                // example, "1,234.5" parses to 1234.5 because double.Parse with a format provider
                // allows thousands separators.
                System.Globalization.NumberFormatInfo numberFormat = new System.Globalization.NumberFormatInfo();
                numberFormat.PercentDecimalDigits = 2;
                numberFormat.NumberDecimalDigits = 4;
                res = double.Parse(st, numberFormat);
            }
            return res;
        }

        /// <summary>
        /// Adds to arDBListFirst a clone of each entry in arDBListSecond that belongs to category
        /// and whose ID matches no entry of that category already in arDBListFirst. Entries of
        /// other categories in either list are left alone. Existing entries are never replaced or
        /// removed, so when both lists hold the same ID, the first list's entry stays.
        /// </summary>
        public void MergeAccessRestriction(string category, List<AccessRestriction> arDBListFirst, List<AccessRestriction> arDBListSecond)
        {
            bool isContained = false;

            foreach (AccessRestriction arNew in arDBListSecond)
            {
                if (arNew.Attributes[Resources.STR_XML_CATEGORY] == category)
                {
                    // Reset for each candidate, so a match found for an earlier entry does not
                    // block later ones.
                    isContained = false;
                    // A linear scan of the first list, so the work grows with the product of the
                    // two list lengths. The scan also sees entries added earlier in this same
                    // call.
                    foreach (AccessRestriction ar1 in arDBListFirst)
                    {
                        if (ar1.Attributes[Resources.STR_XML_CATEGORY] == category)
                        {
                            // Only the category and ID attributes decide a match. Two entries with
                            // the same ID but different other attributes count as the same, and
                            // the incoming one is dropped.
                            if (ar1.Attributes[Resources.STR_XML_ID] == arNew.Attributes[Resources.STR_XML_ID])
                            {
                                isContained = true;
                                break;
                            }
                        }
                    }
                    if (!isContained)
                    {
                        arDBListFirst.Add((AccessRestriction)arNew.Clone());
                    }
                }
            }
        }
    }
}
