/*
 * Compares the restriction list built by the server against the list read from the DB for one
 * category, and collects each entry into the output list with a process flag. Spec entries whose
 * ID also appears in the DB get a modify or no-op flag, based on IsUpdateAcl. Spec entries with no
 * DB match get an add flag. DB entries with no spec match get a delete flag. Flags are written
 * into the Attributes of the input objects before a clone is appended, so both the inputs and the
 * output list carry them.
 */
using System.Collections.Generic;
using System.Xml.Schema;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    public partial class XmlUtility
    {

        #region Methods
        /// <summary>
        /// Check XML Restriction
        /// </summary>
        /// <param name="category">XML restriction category</param>
        /// <param name="arSpecList">XML restriction list that was made by server</param>
        /// <param name="arDBList">XML restriction list that was gotten from DB</param>
        /// <param name="AccessRestrictionList">XML restriction list whose action flag were marked</param>
        public void CheckUpdateRestriction(string category, List<AccessRestriction> arSpecList, List<AccessRestriction> arDBList, List<AccessRestriction> AccessRestrictionList)
        {
            // Reset for each spec entry; it stays false unless some same-category DB entry shares
            // its ID.
            bool existState;

            //Loop of arSpecList
            foreach (AccessRestriction arSpec in arSpecList)
            {
                //Check objectID of arSpecList within arDBList 
                existState = false;
                // Entries without a category attribute, or from another category, are skipped
                // entirely and never reach the output list.
                if (arSpec.Attributes.ContainsKey(Properties.Resources.STR_XML_CATEGORY) && arSpec.Attributes[Properties.Resources.STR_XML_CATEGORY] == category)
                {
                    // Linear scan of the DB list for every spec entry, so the cost grows with the
                    // product of the two list sizes.
                    foreach (AccessRestriction arDB in arDBList)
                    {
                        if (arDB.Attributes.ContainsKey(Properties.Resources.STR_XML_CATEGORY) && arDB.Attributes[Properties.Resources.STR_XML_CATEGORY] == category)
                        {
                            // The ID attribute is read without a ContainsKey check, so every
                            // in-category entry in both lists is expected to carry one.
                            if (arSpec.Attributes[Properties.Resources.STR_XML_ID] == arDB.Attributes[Properties.Resources.STR_XML_ID])
                            {
                                // compare in detail
                                bool updateAcl = IsUpdateAcl(arSpec, arDB);
                                // IsUpdateAcl decides between the two flag sets; the UPDATE_ACL
                                // value here and the PROCESS value below follow the same result.
                                if (!updateAcl)
                                {
                                    //Nothing to do OID that not internal OID
                                    arSpec.Attributes.Add(Properties.Resources.STR_XML_UPDATE_ACL, Properties.Resources.STR_XML_ZERO);
                                }
                                else
                                {
                                    //OID to need Update 
                                    arSpec.Attributes.Add(Properties.Resources.STR_XML_NAME_MODIFY, arSpec.Attributes[Properties.Resources.STR_XML_ID]);
                                    // The modify name is the entry's own ID, copied so the output
                                    // entry names what to modify.
                                    arSpec.Attributes.Add(Properties.Resources.STR_XML_UPDATE_ACL, Properties.Resources.STR_XML_ONE);
                                }

                                //Flag setting 
                                if (updateAcl == true)
                                {
                                    //only Internal OID 
                                    arSpec.Attributes.Add(Properties.Resources.STR_XML_PROCESS, Properties.Resources.STR_XML_MODIFY);
                                    // The clone is taken after the flags are added, so the
                                    // appended entry includes them.
                                    AccessRestrictionList.Add((AccessRestriction)arSpec.Clone());

                                }
                                else
                                {
                                    //Internal OID 
                                    arSpec.Attributes.Add(Properties.Resources.STR_XML_PROCESS, Properties.Resources.STR_XML_NOP);
                                    AccessRestrictionList.Add((AccessRestriction)arSpec.Clone());
                                }
                                // Marks that a DB counterpart was found, which stops the add
                                // branch below from also firing for this entry.
                                existState = true;

                            }
                        }

                    }
                    // arDBList has not STR_XML_ID
                    if (!existState)
                    {
                        //Flag setting OID External
                        arSpec.Attributes.Add(Properties.Resources.STR_XML_NAME_ADD, arSpec.Attributes[Properties.Resources.STR_XML_ID]);
                        // Example: spec IDs {A, B} and DB IDs {B, C} in the same category give A =
                        // add, B = modify or no-op, and C = delete from the loop below.
                        arSpec.Attributes.Add(Properties.Resources.STR_XML_PROCESS, Properties.Resources.STR_XML_ADD);
                        AccessRestrictionList.Add((AccessRestriction)arSpec.Clone());
                    }
                }
            }

            //Loop of arDBList
            bool exists;
            // This second pass runs after all spec entries are appended, so delete entries always
            // come last in the output list.
            foreach (AccessRestriction arDB in arDBList)
            {
                //Check arSpecList has STR_XML_ID
                exists = false;
                if (arDB.Attributes.ContainsKey(Properties.Resources.STR_XML_CATEGORY) && arDB.Attributes[Properties.Resources.STR_XML_CATEGORY] == category)
                {
                    foreach (AccessRestriction arSpec in arSpecList)
                    {
                        if (arSpec.Attributes.ContainsKey(Properties.Resources.STR_XML_CATEGORY) && arSpec.Attributes[Properties.Resources.STR_XML_CATEGORY] == category)
                        {
                            // Only presence matters here; no detailed comparison is made, because
                            // matched pairs were already handled in the first pass.
                            if (arDB.Attributes[Properties.Resources.STR_XML_ID] == arSpec.Attributes[Properties.Resources.STR_XML_ID])
                            {
                                exists = true;
                            }
                        }
                    }

                    //arSpecList has not STR_XML_ID
                    if (!exists)
                    {
                        //Flag setting 
                        arDB.Attributes.Add(Properties.Resources.STR_XML_NAME_DELETE, arDB.Attributes[Properties.Resources.STR_XML_ID]);
                        // The DB entry itself receives the delete flags, since it has no spec
                        // counterpart to carry them.
                        arDB.Attributes.Add(Properties.Resources.STR_XML_PROCESS, Properties.Resources.STR_XML_DELETE);
                        AccessRestrictionList.Add((AccessRestriction)arDB.Clone());
                    }
                }
            }
        }
        #endregion

    }
}
