/*
 * Builds the access-control entries for a device by combining the features it supports with the
 * features an XML ACL element prohibits. The support flags come from supportlist, or all of them
 * are set when supportlist is null. The element's ACL children then clear allow flags or set the
 * mono-print flag. Finally one AclRegistration is created for each supported feature, with a name,
 * its possible values and a current value. Entries are always added in the same order, whatever
 * the order of the XML children, and each call returns a new list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    public partial class XmlUtility
    {
        /// <summary>
        /// Convert Xml element to AclRegistration instance object.
        /// </summary>
        /// <param name="item">XmlNode</param>
        /// <param name="supportlist">supported feature list</param>
        /// <returns>AclRegistration instance object</returns>
        public List<AclRegistration> ConvertXmlElementToAclRegistration(XmlElement item, List<AclRegistration> supportlist)
        {
            // Result list; it stays empty when no support flag ends up set, so callers get an
            // empty list rather than null.
            List<AclRegistration> acd = new List<AclRegistration>();

            // Support flags start false and are only ever switched on. Each one decides whether
            // the matching entry is emitted at all.
            bool supportPrint = false;
            bool supportColor = false;
            bool supportMonochrome = false;
            bool supportScanToEMail = false;
            bool supportScanToServer = false;
            bool supportFax = false;
            bool supportScanToUSBMemory = false;
            bool supportPCPrint = false;
            bool supportPCPrintColor = false;
            bool supportUsbPrint = false;
            bool supportUsbPrintColor = false;
            bool supportScanToFax = false;
            bool supportScanToFaxServer = false;
            // Allow flags start true, so a feature with no ACL child in the XML, or with any text
            // other than the prohibited marker, is reported as on. The XML can only take
            // permissions away.
            bool allowPrint = true;
            bool allowColorPrint = true;
            // Unlike the allow flags, this starts false and is only set by an explicit on value.
            // It only matters when choosing the color entry's value.
            bool printInMono = false;
            bool allowScanToEMail = true;
            bool allowScanToServer = true;
            bool allowFax = true;
            bool allowScanToUSBMemory = true;
            bool allowCopy = true;
            bool allowColorCopy = true;
            bool allowUsbPrint = true;
            bool allowUsbColorPrint = true;
            bool allowScanToIFax = true;
            bool allowScanToFaxServer = true;

            // A null supportlist means every feature is treated as supported, so every entry is
            // emitted and only the XML decides the values. A non-null but empty list instead turns
            // every flag off and yields an empty result.
            if (supportlist == null)
            {
                supportPrint = true;
                supportColor = true;
                supportMonochrome = true;
                supportScanToEMail = true;
                supportScanToServer = true;
                supportFax = true;
                supportScanToUSBMemory = true;
                supportPCPrint = true;
                supportPCPrintColor = true;
                supportUsbPrint = true;
                supportUsbPrintColor = true;
                supportScanToFax = true;
                supportScanToFaxServer = true;
            }
            else
            {
                // Support is detected by name only: an entry with this name anywhere in the list
                // is enough. Its own values are not consulted.
                if (supportlist.Exists(r => r.GetName() == Properties.Resources.STR_PRINT))
                {
                    supportPrint = true;
                }

                // The color entry is fetched rather than just tested because its possible values
                // are needed next. Find returns the first match, so with duplicate names only the
                // first is examined.
                AclRegistration color = supportlist.Find(r => r.GetName() == Properties.Resources.STR_COLOR);
                if (color != null)
                {
                    supportColor = true;
                    // Monochrome support is only recognised inside the color entry, so on this
                    // path supportMonochrome can be true only when supportColor is also true.
                    if (color.GetPossibleValues().Exists(s => s == Properties.Resources.STR_MONO))
                    {
                        supportMonochrome = true;
                    }
                }

                if (supportlist.Exists(r => r.GetName() == Properties.Resources.STR_SCANTOEMAIL))
                {
                    supportScanToEMail = true;
                }

                if (supportlist.Exists(r => r.GetName() == Properties.Resources.STR_SCANTOSERVER))
                {
                    supportScanToServer = true;
                }

                if (supportlist.Exists(r => r.GetName() == Properties.Resources.STR_FAX))
                {
                    supportFax = true;
                }

                if (supportlist.Exists(r => r.GetName() == Properties.Resources.STR_SCANTOUSBMEMORY))
                {
                    supportScanToUSBMemory = true;
                }

                // The copy entry in supportlist sets supportPCPrint. That flag later switches the
                // print entry's name and controls whether a copy entry is emitted.
                if (supportlist.Exists(r => r.GetName() == Properties.Resources.STR_COPY))
                {
                    supportPCPrint = true;
                }

                // Likewise, the color-copy entry sets supportPCPrintColor. That flag renames the
                // color entry and gates the color-copy entry.
                if (supportlist.Exists(r => r.GetName() == Properties.Resources.STR_COPYCOLOR))
                {
                    supportPCPrintColor = true;
                }

                if (supportlist.Exists(r => r.GetName() == Properties.Resources.STR_USBPRINT))
                {
                    supportUsbPrint = true;
                }

                if (supportlist.Exists(r => r.GetName() == Properties.Resources.STR_USBCOLOR))
                {
                    supportUsbPrintColor = true;
                }

                if (supportlist.Exists(r => r.GetName() == Properties.Resources.STR_SCANTOIFAX))
                {
                    supportScanToFax = true;
                }

                if (supportlist.Exists(r => r.GetName() == Properties.Resources.STR_SCANTOFAXSERVER))
                {
                    supportScanToFaxServer = true;
                }
            }

            // A null element leaves every allow flag at its default, so each supported feature is
            // reported as on.
            if (item != null)
            {
                for (int i = 0; i < item.ChildNodes.Count; i++)
                {
                    // Every child node is cast straight to XmlElement, so the element is expected
                    // to hold only element children. A text, comment or whitespace node here would
                    // make the cast throw InvalidCastException.
                    XmlElement child = (XmlElement)item.ChildNodes[i];
                    // Children with any other element name are skipped silently.
                    if (child.Name == Properties.Resources.STR_XML_ACL)
                    {
                        // The item attribute selects which flag the child affects; a value that
                        // matches no branch is ignored. Flags are only ever cleared, never set
                        // back, so with duplicate children for the same item one prohibited entry
                        // is enough. For example, entries of prohibited then permitted still leave
                        // the flag false.
                        if (child.GetAttribute(Properties.Resources.STR_XML_ITEM) == Properties.Resources.STR_XML_PRINT)
                        {
                            // Only an exact match with the prohibited marker counts. The
                            // comparison is ordinal and case-sensitive, and InnerText includes any
                            // surrounding whitespace, so a padded value is not treated as
                            // prohibited.
                            if (child.InnerText == Properties.Resources.STR_PROHIBITED)
                            {
                                allowPrint = false;
                            }
                        }
                        else if (child.GetAttribute(Properties.Resources.STR_XML_ITEM) == Properties.Resources.STR_XML_COLORPRINT)
                        {
                            if (child.InnerText == Properties.Resources.STR_PROHIBITED)
                            {
                                allowColorPrint = false;
                            }
                        }
                        else if (child.GetAttribute(Properties.Resources.STR_XML_ITEM) == Properties.Resources.STR_XML_PRINTINMONO)
                        {
                            // This child sets a flag to true on the on value, the reverse of the
                            // other branches, which only clear flags.
                            if (child.InnerText == Properties.Resources.STR_ON)
                            {
                                printInMono = true;
                            }
                        }
                        else if (child.GetAttribute(Properties.Resources.STR_XML_ITEM) == Properties.Resources.STR_XML_SCANTOEMAIL)
                        {
                            if (child.InnerText == Properties.Resources.STR_PROHIBITED)
                            {
                                allowScanToEMail = false;
                            }
                        }
                        else if (child.GetAttribute(Properties.Resources.STR_XML_ITEM) == Properties.Resources.STR_XML_SCANTONETWORKPC)
                        {
                            if (child.InnerText == Properties.Resources.STR_PROHIBITED)
                            {
                                allowScanToServer = false;
                            }
                        }
                        else if (child.GetAttribute(Properties.Resources.STR_XML_ITEM) == Properties.Resources.STR_XML_FAXSEND)
                        {
                            if (child.InnerText == Properties.Resources.STR_PROHIBITED)
                            {
                                allowFax = false;
                            }
                        }
                        else if (child.GetAttribute(Properties.Resources.STR_XML_ITEM) == Properties.Resources.STR_XML_SCANTOUSBMEMORY)
                        {
                            if (child.InnerText == Properties.Resources.STR_PROHIBITED)
                            {
                                allowScanToUSBMemory = false;
                            }
                        }
                        else if (child.GetAttribute(Properties.Resources.STR_XML_ITEM) == Properties.Resources.STR_XML_COPY)
                        {
                            if (child.InnerText == Properties.Resources.STR_PROHIBITED)
                            {
                                allowCopy = false;
                            }
                        }
                        else if (child.GetAttribute(Properties.Resources.STR_XML_ITEM) == Properties.Resources.STR_XML_COLORCOPY)
                        {
                            if (child.InnerText == Properties.Resources.STR_PROHIBITED)
                            {
                                allowColorCopy = false;
                            }
                        }
                        else if (child.GetAttribute(Properties.Resources.STR_XML_ITEM) == Properties.Resources.STR_XML_USBMEMORYTOPRINT)
                        {
                            if (child.InnerText == Properties.Resources.STR_PROHIBITED)
                            {
                                allowUsbPrint = false;
                            }
                        }
                        else if (child.GetAttribute(Properties.Resources.STR_XML_ITEM) == Properties.Resources.STR_XML_USBMEMORYTOCOLORPRINT)
                        {
                            if (child.InnerText == Properties.Resources.STR_PROHIBITED)
                            {
                                allowUsbColorPrint = false;
                            }
                        }
                        else if (child.GetAttribute(Properties.Resources.STR_XML_ITEM) == Properties.Resources.STR_XML_SCANTOINTERNETFAX)
                        {
                            if (child.InnerText == Properties.Resources.STR_PROHIBITED)
                            {
                                allowScanToIFax = false;
                            }
                        }
                        else if (child.GetAttribute(Properties.Resources.STR_XML_ITEM) == Properties.Resources.STR_XML_SCANTOFAXSERVER)
                        {
                            if (child.InnerText == Properties.Resources.STR_PROHIBITED)
                            {
                                allowScanToFaxServer = false;
                            }
                        }
                    }
                }
            }

            // The print entry is emitted first. Its name depends on copy support: the PC-print
            // name when the copy feature is supported, otherwise the plain print name.
            if (supportPrint)
            {
                AclRegistration printAcl = new AclRegistration();

                if (supportPCPrint)
                {
                    printAcl.SetName(Properties.Resources.STR_PCPRINT);
                }
                else
                {
                    printAcl.SetName(Properties.Resources.STR_PRINT);
                }

                // A fresh possible-values list is built for every entry, so no two registrations
                // share a list instance.
                List<string> pvList1 = new List<string>
                {
                    Properties.Resources.STR_ON, 
                    Properties.Resources.STR_OFF
                };

                printAcl.SetPossibleValues(pvList1);

                // The value maps the allow flag directly: allowed gives on, prohibited gives off.
                if (allowPrint)
                {
                    printAcl.SetValue(Properties.Resources.STR_ON);
                }
                else
                {
                    printAcl.SetValue(Properties.Resources.STR_OFF);
                }

                acd.Add(printAcl);
            }

            // On the supportlist path this test reduces to supportColor, because monochrome
            // support is only found inside the color entry. With a null supportlist both flags are
            // true.
            if (supportColor || supportMonochrome)
            {
                AclRegistration colorAcl = new AclRegistration();

                // The name swaps to the PC-print color name when color copy is supported, in the
                // same way as the print entry's name.
                if (supportPCPrintColor)
                {
                    colorAcl.SetName(Properties.Resources.STR_PCPRINTCOLOR);
                }
                else
                {
                    colorAcl.SetName(Properties.Resources.STR_COLOR);
                }

                // The color entry offers three values, and mono is always offered even when
                // monochrome is not supported.
                List<string> pvList2 = new List<string>
                {
                    Properties.Resources.STR_ON,
                    Properties.Resources.STR_OFF,
                    Properties.Resources.STR_MONO
                };

                colorAcl.SetPossibleValues(pvList2);

                // The branches are checked in order, so the first match wins. When print is
                // supported and prohibited, color is set to on no matter what the color children
                // say. For example, with print prohibited and color print prohibited, the value is
                // still on.
                if (supportPrint && !allowPrint)
                {
                    colorAcl.SetValue(Properties.Resources.STR_ON);
                }
                else if (supportMonochrome && !allowColorPrint)
                {
                    // With color print prohibited and monochrome supported, mono-print on gives
                    // mono. Without it the value is off. For example, color prohibited plus
                    // mono-print on gives mono, while color prohibited alone gives off.
                    if (printInMono || !supportColor)
                    {
                        colorAcl.SetValue(Properties.Resources.STR_MONO);
                    }
                    else
                    {
                        colorAcl.SetValue(Properties.Resources.STR_OFF);
                    }
                }
                else
                {
                    // This is the fallback when neither earlier case applies. Color must be
                    // supported and not prohibited to be on. For example, with print allowed and
                    // no color child, a color-supporting device gets on. When monochrome is
                    // unsupported, a color-print prohibition lands here and gives off.
                    if (supportColor && allowColorPrint != false)
                    {
                        colorAcl.SetValue(Properties.Resources.STR_ON);
                    }
                    else
                    {
                        colorAcl.SetValue(Properties.Resources.STR_OFF);
                    }
                }

                acd.Add(colorAcl);
            }

            // This and the following single-feature entries all follow the same pattern. They are
            // emitted only when supported, offer on and off, and take their value from one allow
            // flag.
            if (supportScanToEMail)
            {
                AclRegistration scanToEmailAcl = new AclRegistration();
                scanToEmailAcl.SetName(Properties.Resources.STR_SCANTOEMAIL);

                List<string> pvList3 = new List<string>
                {
                    Properties.Resources.STR_ON,
                    Properties.Resources.STR_OFF
                };

                scanToEmailAcl.SetPossibleValues(pvList3);

                if (allowScanToEMail)
                {
                    scanToEmailAcl.SetValue(Properties.Resources.STR_ON);
                }
                else
                {
                    scanToEmailAcl.SetValue(Properties.Resources.STR_OFF);
                }

                acd.Add(scanToEmailAcl);
            }

            // The scan-to-server value comes from the XML item for scanning to a network PC, not
            // from an item named after the server.
            if (supportScanToServer)
            {
                AclRegistration scanToServerAcl = new AclRegistration();
                scanToServerAcl.SetName(Properties.Resources.STR_SCANTOSERVER);

                List<string> pvList4 = new List<string>
                {
                    Properties.Resources.STR_ON,
                    Properties.Resources.STR_OFF
                };

                scanToServerAcl.SetPossibleValues(pvList4);

                if (allowScanToServer)
                {
                    scanToServerAcl.SetValue(Properties.Resources.STR_ON);
                }
                else
                {
                    scanToServerAcl.SetValue(Properties.Resources.STR_OFF);
                }

                acd.Add(scanToServerAcl);
            }

            // The fax entry's value comes from the fax-send XML item.
            if (supportFax)
            {
                AclRegistration faxAcl = new AclRegistration();
                faxAcl.SetName(Properties.Resources.STR_FAX);

                List<string> pvList5 = new List<string>
                {
                    Properties.Resources.STR_ON,
                    Properties.Resources.STR_OFF
                };

                faxAcl.SetPossibleValues(pvList5);

                if (allowFax)
                {
                    faxAcl.SetValue(Properties.Resources.STR_ON);
                }
                else
                {
                    faxAcl.SetValue(Properties.Resources.STR_OFF);
                }

                acd.Add(faxAcl);
            }

            // The entry for scanning to USB memory follows the same on or off mapping from its own
            // allow flag.
            if (supportScanToUSBMemory)
            {
                AclRegistration usbAcl = new AclRegistration();
                usbAcl.SetName(Properties.Resources.STR_SCANTOUSBMEMORY);

                List<string> pvList6 = new List<string>
                {
                    Properties.Resources.STR_ON,
                    Properties.Resources.STR_OFF
                };

                usbAcl.SetPossibleValues(pvList6);

                if (allowScanToUSBMemory)
                {
                    usbAcl.SetValue(Properties.Resources.STR_ON);
                }
                else
                {
                    usbAcl.SetValue(Properties.Resources.STR_OFF);
                }

                acd.Add(usbAcl);
            }

            // The copy entry is gated by supportPCPrint, the flag set from the copy entry in
            // supportlist. Its value comes from the copy XML item.
            if (supportPCPrint)
            {
                AclRegistration copyAcl = new AclRegistration();
                copyAcl.SetName(Properties.Resources.STR_COPY);

                List<string> pvList7 = new List<string>
                {
                    Properties.Resources.STR_ON,
                    Properties.Resources.STR_OFF
                };

                copyAcl.SetPossibleValues(pvList7);

                if (allowCopy)
                {
                    copyAcl.SetValue(Properties.Resources.STR_ON);
                }
                else
                {
                    copyAcl.SetValue(Properties.Resources.STR_OFF);
                }

                acd.Add(copyAcl);
            }

            // The color-copy entry is gated by supportPCPrintColor and valued by the color-copy
            // XML item. It is independent of the color entry's three-way value.
            if (supportPCPrintColor)
            {
                AclRegistration copyColorAcl = new AclRegistration();
                copyColorAcl.SetName(Properties.Resources.STR_COPYCOLOR);

                List<string> pvList8 = new List<string>
                {
                    Properties.Resources.STR_ON,
                    Properties.Resources.STR_OFF
                };

                copyColorAcl.SetPossibleValues(pvList8);

                if (allowColorCopy)
                {
                    copyColorAcl.SetValue(Properties.Resources.STR_ON);
                }
                else
                {
                    copyColorAcl.SetValue(Properties.Resources.STR_OFF);
                }

                acd.Add(copyColorAcl);
            }

            // The USB-print entry's value comes from the XML item for printing from USB memory.
            if (supportUsbPrint)
            {
                AclRegistration usbPrintAcl = new AclRegistration();
                usbPrintAcl.SetName(Properties.Resources.STR_USBPRINT);

                List<string> pvList9 = new List<string>
                {
                    Properties.Resources.STR_ON,
                    Properties.Resources.STR_OFF
                };

                usbPrintAcl.SetPossibleValues(pvList9);

                if (allowUsbPrint)
                {
                    usbPrintAcl.SetValue(Properties.Resources.STR_ON);
                }
                else
                {
                    usbPrintAcl.SetValue(Properties.Resources.STR_OFF);
                }

                acd.Add(usbPrintAcl);
            }

            // The USB color-print entry's value comes from the XML item for color printing from
            // USB memory. It does not depend on the general color-print prohibition.
            if (supportUsbPrintColor)
            {
                AclRegistration usbColorAcl = new AclRegistration();
                usbColorAcl.SetName(Properties.Resources.STR_USBCOLOR);

                List<string> pvList10 = new List<string>
                {
                    Properties.Resources.STR_ON,
                    Properties.Resources.STR_OFF
                };

                usbColorAcl.SetPossibleValues(pvList10);

                if (allowUsbColorPrint)
                {
                    usbColorAcl.SetValue(Properties.Resources.STR_ON);
                }
                else
                {
                    usbColorAcl.SetValue(Properties.Resources.STR_OFF);
                }

                acd.Add(usbColorAcl);
            }

            // The internet-fax entry is gated by supportScanToFax, which is set from the
            // internet-fax entry in supportlist.
            if (supportScanToFax)
            {
                AclRegistration ifaxAcl = new AclRegistration();
                ifaxAcl.SetName(Properties.Resources.STR_SCANTOIFAX);

                List<string> pvList11 = new List<string>
                {
                    Properties.Resources.STR_ON,
                    Properties.Resources.STR_OFF
                };

                ifaxAcl.SetPossibleValues(pvList11);

                if (allowScanToIFax)
                {
                    ifaxAcl.SetValue(Properties.Resources.STR_ON);
                }
                else
                {
                    ifaxAcl.SetValue(Properties.Resources.STR_OFF);
                }

                acd.Add(ifaxAcl);
            }

            // The fax-server entry is the last one added, so when everything is supported the list
            // ends here with twelve entries.
            if (supportScanToFaxServer)
            {
                AclRegistration faxServerAcl = new AclRegistration();
                faxServerAcl.SetName(Properties.Resources.STR_SCANTOFAXSERVER);

                List<string> pvList12 = new List<string>
                {
                    Properties.Resources.STR_ON,
                    Properties.Resources.STR_OFF
                };

                faxServerAcl.SetPossibleValues(pvList12);

                if (allowScanToFaxServer)
                {
                    faxServerAcl.SetValue(Properties.Resources.STR_ON);
                }
                else
                {
                    faxServerAcl.SetValue(Properties.Resources.STR_OFF);
                }

                acd.Add(faxServerAcl);
            }

            // The list holds at most twelve entries, one per support flag group, with color and
            // monochrome sharing a single entry. It has fewer when the device supports fewer
            // features, but never any entry for an unsupported one.
            return acd;
        }
    }
}
