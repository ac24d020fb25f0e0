/*
 * Compares a settings specification (arSpecList) with stored access entries (arDBList) and appends
 * a marked change list to AccessRestrictionList, one category at a time. Each category gets two
 * passes. The first walks the spec, pairs entries with stored ones by category and ID, compares
 * fields through IsUpdateMember, IsUpdateAcl, CheckUpdateRules or direct string tests, and writes
 * flags onto the spec entry. The second walks the stored list and marks entries the spec lacks for
 * deletion. OpenApiMode selects the passes: roles, local groups, local users and the directory
 * setup run only in STR_XML_STANDARD, and PIN, name-PIN, name-password and login run only in
 * NONSUPPORT or LEGACY. Later passes read the growing output list, and the local passes also query
 * UserFactory.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.AccessControl.Properties;

namespace Ralmevex.Valronia.Biz.AccessControl
{
  public partial class XmlUtility
  {
    /// <summary>
    /// Builds the change list that reconciles the settings specification (arSpecList) with the
    /// stored entries (arDBList). Each output entry carries a process marker (add, modify, delete
    /// or no action) and per-field update flags, where STR_XML_ONE means changed and STR_XML_ZERO
    /// means unchanged. Results are appended to AccessRestrictionList in a fixed order: roles, user
    /// groups and users, local groups and local users, directory login setup, PINs, name-PIN pairs,
    /// name-password pairs, logins. Later passes search that list for entries written by earlier
    /// passes, so the order of the passes must not change. Spec and database entries receive their
    /// marker keys in place, and the list holds clones taken at the moment each entry is added.
    /// </summary>
    public void CheckUpdateUserRestriction(
      List<AccessRestriction> arSpecList,
      List<AccessRestriction> arDBList,
      List<AccessRestriction> AccessRestrictionList,
      bool UpdatePrintPolicyFlag,
      string OpenApiMode
    )
    {
      // Roles exist only in standard mode. They are processed first, so their entries lead the
      // output list.
      if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_STANDARD)
      {
        // Role spec pass. For each spec role, the inner loop visits every stored entry, so the
        // work grows with the product of the two list sizes. Spec entries of any other category
        // are passed over here and handled by later passes.
        foreach (AccessRestriction ar in arSpecList)
        {
          // Reset for each spec entry. It becomes true once any stored role with the same ID has
          // been compared, and that decides between emitting the comparison result and taking the
          // add path after the inner loop.
          bool isFound = false;
          // The category key is tested before it is read. A spec entry without a category falls
          // through untouched and never reaches the output from this pass.
          if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
            && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ROLE)
          {
            // The loop does not stop at the first match: every stored role with the same ID is
            // compared against this spec entry and yields its own output.
            foreach (AccessRestriction db in arDBList)
            {
              // Stored entries are tested for a category key, but the two ID values are read
              // directly through the indexer. Every role on both sides is therefore expected to
              // carry an ID key.
              if (db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ROLE
                && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] == db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
              {
                // IsUpdateMember is given the permissions key and compares that member attribute
                // between the spec role and the stored role. A true result is treated as a
                // difference and becomes the permission flag written below.
                bool IsPermissionUpdate = IsUpdateMember(ar, db, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PERMISSIONS);
                if (!IsPermissionUpdate)
                {
                  // Flags are written onto the spec entry itself with Add rather than the indexer,
                  // so the same spec object gains these keys on every stored match it meets.
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_PERMISSION, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                }
                else
                {
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_PERMISSION, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                }
                // Starts false, so a description that is missing on either side leaves this field
                // unchanged. Only the branch below sets it to true.
                bool IsDescriptionUpdate = false;
                // The description counts as changed only when both sides have one and the two
                // differ. A description that exists on one side only is treated as unchanged.
                if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DESCRIPTION)
                  && db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DESCRIPTION)
                  && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DESCRIPTION] != db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DESCRIPTION])
                {
                  IsDescriptionUpdate = true;
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_DESCRIPTION, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                }
                else
                {
                  // The zero flag is written in every case that does not reach the true branch:
                  // both descriptions equal, or the key absent on one or both sides.
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_DESCRIPTION, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                }
                // A role with any change is sent as a modify under its ID. A role with no change
                // is still emitted, as no action.
                if (IsPermissionUpdate || IsDescriptionUpdate)
                {
                  // ROLE_MODIFY carries the role ID. Example: spec role R1 with a changed
                  // permission list and an equal description gets UPDATE_PERMISSION one,
                  // UPDATE_DESCRIPTION zero, ROLE_MODIFY R1 and process modify.
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ROLE_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_MODIFY);
                  // The clone is taken after the process marker is written, so the output record
                  // carries the marker and every flag added above.
                  AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                }
                else
                {
                  // With neither permissions nor description changed, the role is emitted as no
                  // action, so the caller still sees every matched role in the list.
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NOP);
                  AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                }
                // Marks the spec role as paired. Without this, a role that was just compared would
                // also be emitted as an add once the inner loop ends.
                isFound = true;
              }
            }  //foreach (AccessRestriction db in arDBList)
            // A spec role with no stored counterpart is added under its own ID.
            if (!isFound)
            {
              // ROLE_ADD holds the spec role's own ID, read directly from the entry. No per-field
              // update flags are written for a new role, only ROLE_ADD and the add marker.
              ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ROLE_ADD, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);
              ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ADD);
              AccessRestrictionList.Add((AccessRestriction)ar.Clone());
            }
          }
        }  //foreach (AccessRestriction ar in arSpecList) {

        // Role delete pass. It runs after the whole spec pass, so role delete records follow all
        // role add, modify and no-action records in the output list.
        foreach (AccessRestriction db in arDBList)
        {
          // Reset for each stored entry. Any spec role with an equal ID sets it.
          bool isFoundSpec = false;
          if (db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
            && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ROLE)
          {
            // The scan has no break, so it reads every spec entry even after a match. Only the
            // boolean result matters.
            foreach (AccessRestriction ar in arSpecList)
            {
              if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ROLE
                && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] == ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
              {
                isFoundSpec = true;
              }
            }  //foreach (AccessRestriction ar in arSpecList)
            // A stored role that is missing from the spec is marked for deletion, by ID.
            if (!isFoundSpec)
            {
              // The delete marker goes onto the stored entry in arDBList itself, so the caller's
              // stored list still carries ROLE_DELETE and the process marker after this method
              // returns.
              db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ROLE_DELETE, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);
              db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DELETE);
              // The stored role's other attributes are left as they were. Only the ID under
              // ROLE_DELETE and the delete marker are added before cloning.
              AccessRestrictionList.Add((AccessRestriction)db.Clone());
            }
          }
        }  //foreach (AccessRestriction db in arDBList)
      }  //if (OpenApiMode == STR_XML_STANDARD) {

      // This pass runs in every mode and handles both user groups and users. Spec entries without
      // a category are ignored.
      foreach (AccessRestriction ar in arSpecList)
      {
        // Shared by the user-group and user branches for this spec entry. A spec entry takes only
        // one branch, so the two uses never interfere.
        bool isFound = false;
        // Spec entries with any other category pass both branch tests and produce nothing in this
        // pass, which leaves them to the mode-specific passes further down.
        if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY))
        {
          // Groups and users are handled in the same loop, so their records reach the output
          // interleaved in arSpecList order rather than as a block of groups followed by a block
          // of users.
          if (ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USERGROUP)
          {
            // Matching requires the same category and an equal ID. A user and a user group with
            // the same ID are never paired.
            foreach (AccessRestriction db in arDBList)
            {
              // The stored entry's category key is checked before reading, but the ID key is read
              // directly on both sides, so user groups are expected to carry an ID.
              if (db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USERGROUP
                && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] == db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
              {
                // In NONSUPPORT and LEGACY modes user groups are compared only by ACL. In standard
                // mode they are compared by roles, members, description and name. Any other mode
                // value matches but writes no process marker and adds nothing.
                if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NONSUPPORT || OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LEGACY)
                {
                  // IsUpdateAcl compares the access lists of the two entries. A true result is
                  // treated as a difference and drives both the ACL flag and the process marker.
                  bool IsAclUpdate = IsUpdateAcl(ar, db);
                  if (!IsAclUpdate)
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_ACL, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                  else
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_ACL, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }

                  // In these modes, modify versus no action depends on the ACL alone. No name,
                  // member, description or role keys are written for user groups.
                  if (IsAclUpdate)
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_MODIFY);
                    AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                  }
                  else
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NOP);
                    AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                  }
                }
                else if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_STANDARD)
                {
                  // Roles, local user members and user members all go through IsUpdateMember with
                  // different member keys, so each comparison flags independently of the others.
                  bool IsRoleUpdate = IsUpdateMember(ar, db, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ASSIGNEDROLES);
                  if (!IsRoleUpdate)
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_ROLE, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                  else
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_ROLE, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }

                  // Local user members are compared separately from ordinary user members. A
                  // change in either list is enough to make the group a modify.
                  bool IsLocalUserMemberUpdate = IsUpdateMember(ar, db, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOCALUSERMEMBERS);
                  if (!IsLocalUserMemberUpdate)
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_LOCALUSERMEMBER, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                  else
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_LOCALUSERMEMBER, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }

                  // Example: only the user-member list differs. UPDATE_ROLE and
                  // UPDATE_LOCALUSERMEMBER become zero, UPDATE_USERMEMBER becomes one, NAME_MODIFY
                  // gets the current name, and the group becomes a modify once its members
                  // resolve.
                  bool IsUserMemberUpdate = IsUpdateMember(ar, db, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USERMEMBERS);
                  if (!IsUserMemberUpdate)
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_USERMEMBER, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                  else
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_USERMEMBER, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }

                  // Uses the same both-sides rule as the role description: a key that exists on
                  // one side only is not a change.
                  bool IsDescriptionUpdate = false;
                  if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DESCRIPTION)
                    && db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DESCRIPTION)
                    && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DESCRIPTION] != db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DESCRIPTION])
                  {
                    IsDescriptionUpdate = true;
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_DESCRIPTION, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }
                  else
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_DESCRIPTION, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }

                  bool IsNameUpdate = false;
                  // The name follows the same rule. A name present only in the spec, or only in
                  // the stored group, never triggers the delete-plus-add path.
                  if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME)
                    && db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME)
                    && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME] != db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME])
                  {
                    IsNameUpdate = true;
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_NAME, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }
                  else
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_NAME, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }

                  // For user groups, a name change is sent as a delete of the old name plus an add
                  // of the new one. Any other change sends the current name as a modify.
                  if (IsNameUpdate)
                  {
                    // NAME_ADD takes the new name from the spec and NAME_DELETE takes the old name
                    // from the stored group. Example: stored name G1 and spec name G2 give
                    // NAME_ADD G2 and NAME_DELETE G1.
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME_ADD, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME]);
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME_DELETE, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME]);
                  }
                  else if (IsRoleUpdate || IsLocalUserMemberUpdate || IsDescriptionUpdate || IsUserMemberUpdate)
                  {
                    // This branch is not reached when the name changed, so a renamed group carries
                    // add and delete entries but no NAME_MODIFY entry.
                    ar.Attributes.Add(
                      Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME_MODIFY,
                      ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME]);
                  }

                  // A name change also counts as a modification, so it goes through member
                  // resolution as well.
                  if (IsRoleUpdate || IsNameUpdate
                    || IsLocalUserMemberUpdate || IsDescriptionUpdate || IsUserMemberUpdate)
                  {
                    // SetModifiedMemberToUserGroupAccessRestriction receives the stored group
                    // here. The process marker is written only when it returns true. The continue
                    // inside belongs to the loop over stored entries: it moves on to the next
                    // stored entry, and isFound is not set for this match.
                    if (!this.SetModifiedMemberToUserGroupAccessRestriction(
                      ar, db))
                    {
                      // When member resolution fails, this group produces no output at all: no
                      // modify, no no-action, and no fallback add, because continue skips the
                      // not-found check as well.
                      continue;
                    }
                    // This line is reached only after member resolution succeeded, so every
                    // user-group modify record has gone through
                    // SetModifiedMemberToUserGroupAccessRestriction.
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_MODIFY);
                    AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                  }
                  else
                  {
                    // No field changed, so member resolution is skipped and the group is emitted
                    // as no action with all of its zero flags.
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NOP);
                    AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                  }
                }
                // Set on every ID match, including a match in a mode that writes nothing. That
                // keeps such a group out of the add path after the loop.
                isFound = true;
              }  //if ar(Xml)==db(Database)
            }  //foreach (AccessRestriction db in arDBList)
            // A new user group records its name only in standard mode. In the other modes it is
            // added with just the process marker.
            if (!isFound)
            {
              // Only standard mode stores the spec name as NAME_ADD and resolves members.
              // NONSUPPORT and LEGACY go straight to the add marker.
              if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_STANDARD)
              {
                // The spec name is read directly, so a new standard-mode user group is expected to
                // carry a name key.
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME_ADD, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME]);

                // A new user group in standard mode is added only if its members resolve.
                // Otherwise it is dropped from the output.
                if (!this.SetModifiedMemberToUserGroupAccessRestriction(
                  ar, null))
                {
                  // This continue belongs to the spec loop. The group gets no process marker and
                  // no record, but the NAME_ADD key written above stays on the spec entry.
                  continue;
                }
              }
              // Add records carry the process marker and, in standard mode, NAME_ADD plus whatever
              // member resolution wrote. No per-field update flags are written.
              ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ADD);
              AccessRestrictionList.Add((AccessRestriction)ar.Clone());
            }
          }  //if (category == STR_XML_USERGROUP)
          else if (ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER)
          {
            // User comparison. The same spec user is compared more than once only if the stored
            // list repeats its ID under the user category.
            foreach (AccessRestriction db in arDBList)
            {
              if (db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER
                && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] == db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
              {
                // Never set from a value difference. It is only the forced re-send that applies to
                // the user whose ID equals STR_XML_ZERO.
                bool IsPinUpdate = false;
                // A forced PIN update applies only outside standard mode.
                if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NONSUPPORT || OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LEGACY)
                {
                  // A user whose ID equals STR_XML_ZERO is handled specially. In NONSUPPORT and
                  // LEGACY modes its PIN is re-sent when UpdatePrintPolicyFlag is set, even if the
                  // PIN value itself did not change.
                  if (ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO)
                  {
                    // UpdatePrintPolicyFlag is read only here, so it affects nothing but that one
                    // user, and only in NONSUPPORT and LEGACY modes.
                    if (UpdatePrintPolicyFlag)
                    {
                      IsPinUpdate = true;
                    }
                  }
                }

                // Outside NONSUPPORT and LEGACY no UPDATE_ACL key is written at all, so a
                // standard-mode user record has no ACL flag rather than a zero one.
                bool IsAclUpdate = false;
                if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NONSUPPORT || OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LEGACY)
                {
                  IsAclUpdate = IsUpdateAcl(ar, db);
                  if (!IsAclUpdate)
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_ACL, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                  else
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_ACL, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }
                }

                // Roles are compared only in standard mode. In the other modes the UPDATE_ROLE key
                // is absent from the user record.
                bool IsRoleUpdate = false;
                if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_STANDARD)
                {
                  IsRoleUpdate = IsUpdateMember(ar, db, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ASSIGNEDROLES);
                  if (!IsRoleUpdate)
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_ROLE, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                  else
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_ROLE, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }
                }

                // Card ID, display name, email and language are compared only in standard mode,
                // and only when both sides hold the key.
                bool IsCardIdUpdate = false;
                // The field flags from here to the PIN block are written only in standard mode, so
                // records built in other modes lack these keys instead of carrying zeros.
                if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_STANDARD)
                {
                  if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDID)
                    && db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDID)
                    && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDID] != db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDID])
                  {
                    IsCardIdUpdate = true;
                  }
                  if (!IsCardIdUpdate)
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_CARDID, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                  else
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_CARDID, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }
                }

                // Display name, email and language each repeat the card ID pattern: compare only
                // when both sides hold the key, then write STR_XML_ONE on a difference and
                // STR_XML_ZERO otherwise.
                bool IsDisplaynameUpdate = false;
                if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_STANDARD)
                {
                  if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DISPLAYNAME)
                    && db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DISPLAYNAME)
                    && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DISPLAYNAME] != db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DISPLAYNAME])
                  {
                    IsDisplaynameUpdate = true;
                  }
                  if (!IsDisplaynameUpdate)
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_DISPLAYNAME, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                  else
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_DISPLAYNAME, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }
                }

                bool IsEmailaddressUpdate = false;
                if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_STANDARD)
                {
                  if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EMAILADDRESS)
                    && db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EMAILADDRESS)
                    && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EMAILADDRESS] != db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EMAILADDRESS])
                  {
                    IsEmailaddressUpdate = true;
                  }
                  if (!IsEmailaddressUpdate)
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_EMAILADDRESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                  else
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_EMAILADDRESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }
                }

                bool IsLanguageUpdate = false;
                if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_STANDARD)
                {
                  if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LANGUAGE)
                    && db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LANGUAGE)
                    && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LANGUAGE] != db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LANGUAGE])
                  {
                    IsLanguageUpdate = true;
                  }
                  if (!IsLanguageUpdate)
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_LANGUAGE, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                  else
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_LANGUAGE, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }
                }

                // A real PIN change is expressed as a delete of the old PIN and an add of the new
                // one. An ACL change or a forced PIN update re-sends the current PIN as a modify
                // instead. Only a real change sets the PIN update flag.
                bool IsPINModify = false;
                // The PIN comparison runs in every mode. Example: stored PIN P1 and spec PIN P2
                // give PIN_ADD P2, PIN_DELETE P1 and UPDATE_PIN one.
                if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN)
                  && db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN)
                  && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN] != db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN])
                {
                  IsPINModify = true;
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN_ADD, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN]);
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN_DELETE, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN]);
                }
                else if (IsAclUpdate)
                {
                  // The spec PIN is read directly here. A user whose ACL changed is therefore
                  // expected to carry a PIN key, even though the comparison above allowed it to be
                  // missing.
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN]);
                }
                else if (IsPinUpdate)
                {
                  // The forced update for the STR_XML_ZERO user re-sends the current PIN in the
                  // same way as an ACL change. If both hold, only the ACL branch runs.
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN]);
                }
                // The flag reflects only a real PIN difference. An ACL change or a forced re-send
                // leaves UPDATE_PIN at zero while PIN_MODIFY is present.
                if (!IsPINModify)
                {
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_PIN, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                }
                else
                {
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_PIN, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                }

                // The name follows the same pattern as the PIN: a real change means delete old
                // plus add new, while an ACL change or forced update means modify with the current
                // name.
                bool IsNameModify = false;
                // Runs after the PIN block and independently of it, so a user may carry PIN add
                // and delete entries and name add and delete entries at the same time.
                if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME)
                  && db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME)
                  && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME] != db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME])
                {
                  IsNameModify = true;
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME_ADD, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME]);
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME_DELETE, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME]);
                }
                else if (IsAclUpdate)
                {
                  // As with the PIN, the current spec name is read directly when only the ACL
                  // changed.
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME]);
                }
                else if (IsPinUpdate)
                {
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME]);
                }
                if (!IsNameModify)
                {
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_NAME, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                }
                else
                {
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_NAME, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                }

                // A password that exists on one side only does not count as a change.
                bool IsPasswordUpdate = false;
                // The password comparison writes no flag of its own. It feeds only the
                // name-password pair and the final modify decision.
                if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PASSWORD)
                  && db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PASSWORD)
                  && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PASSWORD] != db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PASSWORD])
                {
                  IsPasswordUpdate = true;
                }
                // Companion name-PIN records are written only for users whose ID is not
                // STR_XML_ZERO. That user never gets them, and its flag stays unchanged.
                if (IsPINModify || IsNameModify)
                {
                  // For the STR_XML_ZERO user the pair flag is written as zero even when its PIN
                  // or name changed, so that user's records never carry name-PIN keys.
                  if (ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] != Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO)
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_NAMEPIN, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                    // The pair entries mix sources: the new name and PIN come from the spec, and
                    // the old ones from the stored user, all read without key checks. Example:
                    // name N1 renamed to N2 with PIN P1 unchanged gives add N2 and P1, delete N1
                    // and P1.
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPIN_ADD_NAME, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME]);
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPIN_ADD_PIN, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN]);
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPIN_DELETE_NAME, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME]);
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPIN_DELETE_PIN, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN]);
                  }
                  else
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_NAMEPIN, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                }
                else
                {
                  // With neither PIN nor name changed, the pair flag is zero and no pair entries
                  // are written, whatever the user's ID.
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_NAMEPIN, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                }
                // A name change refreshes both the name-PIN pair and the name-password pair,
                // because both are keyed by name. A password change refreshes only the
                // name-password pair.
                if (IsPasswordUpdate || IsNameModify)
                {
                  // For a password change alone, the pair lists the unchanged name on both the add
                  // and the delete side, with only the password differing.
                  if (ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] != Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO)
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_NAMEPASSWORD, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD_ADD_NAME, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME]);
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD_ADD_PASSWORD, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PASSWORD]);
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD_DELETE_NAME, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME]);
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD_DELETE_PASSWORD, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PASSWORD]);
                  }
                  else
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_NAMEPASSWORD, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                }
                else
                {
                  // Without a password or name change the name-password flag is zero. An ACL
                  // change by itself does not refresh the pair.
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_NAMEPASSWORD, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                }
                // NAME_MODIFY is set here only when the name itself is unchanged but some other
                // field changed. A changed name already carries add and delete entries.
                if (!IsNameModify)
                {
                  // ACL and forced PIN updates are not in this list. For those cases NAME_MODIFY
                  // comes from the name branches above.
                  if (IsRoleUpdate || IsCardIdUpdate
                    || IsDisplaynameUpdate || IsEmailaddressUpdate
                    || IsLanguageUpdate || IsPINModify || IsPasswordUpdate)
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME]);
                  }
                }
                // Any single flag makes the user a modify. Example: only the email differs, so the
                // email flag is STR_XML_ONE, NAME_MODIFY carries the current name, and the process
                // marker is modify.
                if (IsAclUpdate
                  || IsPINModify || IsNameModify
                  || IsPinUpdate || IsPasswordUpdate || IsRoleUpdate || IsCardIdUpdate
                  || IsDisplaynameUpdate || IsEmailaddressUpdate || IsLanguageUpdate)
                {
                  // This test adds ACL and forced PIN to the fields listed for NAME_MODIFY, so a
                  // user with any flag set ends up marked modify.
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_MODIFY);
                  AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                }
                else
                {
                  // A matched user with nothing changed is still emitted as no action, with its
                  // zero flags, so later passes can find it in the list.
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NOP);
                  AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                }

                // Marks the spec user as paired, which keeps it out of the add path after the
                // loop.
                isFound = true;
              }  //if ar(Xml)==db(Database)
            }  //foreach (AccessRestriction db in arDBList)
            if (!isFound)
            {
              // A new user always carries PIN and name add entries. The name-PIN and name-password
              // add entries are skipped for the user whose ID is STR_XML_ZERO.
              ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN_ADD, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN]);
              // PIN and name are read directly, and so is the password for IDs other than
              // STR_XML_ZERO. A new user is expected to carry those keys.
              ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME_ADD, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME]);
              if (ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] != Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO)
              {
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPIN_ADD_NAME, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME]);
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPIN_ADD_PIN, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN]);
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD_ADD_NAME, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME]);
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD_ADD_PASSWORD, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PASSWORD]);
              }
              // No per-field update flags are written for a new user. The add entries alone
              // describe it.
              ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ADD);
              AccessRestrictionList.Add((AccessRestriction)ar.Clone());
            }
          }  //if (category == STR_XML_USER)
        }  //if (ar.Attributes.ContainsKey(STR_XML_CATEGORY))
      }  //foreach (AccessRestriction ar in arSpecList)

      // Stored user groups and users that are missing from the spec become deletes. Stored entries
      // without a category are ignored.
      foreach (AccessRestriction db in arDBList)
      {
        // Delete pass for user groups and users. It runs in every mode and after the spec pass, so
        // its delete records follow all add, modify and no-action records for these two
        // categories.
        bool isFoundSpec = false;
        if (db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY))
        {
          // User groups are tested first. A stored entry of any other category passes both tests
          // and is left to the mode-specific delete passes.
          if (db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USERGROUP)
          {
            foreach (AccessRestriction ar in arSpecList)
            {
              if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USERGROUP
                && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] == ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
              {
                // No break: every spec group is read, and a single ID match keeps the stored
                // group.
                isFoundSpec = true;
              }
            }  //foreach (AccessRestriction ar in arSpecList)

            if (!isFoundSpec)
            {
              // Only standard mode deletes by name. In other modes a stored group is deleted with
              // just the process marker.
              if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_STANDARD)
              {
                // The stored group's name is read without a check, so stored user groups in
                // standard mode are expected to carry one.
                db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME_DELETE, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME]);
              }

              db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DELETE);
              AccessRestrictionList.Add((AccessRestriction)db.Clone());
            }

          }  //if (category == STR_XML_USERGROUP)
          else if (db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER)
          {
            // Stored users are kept when any spec user has the same ID, whatever the mode.
            foreach (AccessRestriction ar in arSpecList)
            {
              if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER
                && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] == ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
              {
                isFoundSpec = true;
              }
            }  //foreach (AccessRestriction ar in arSpecList) {
            if (!isFoundSpec)
            {
              // Deleting a user removes its PIN and name. The paired records are deleted only when
              // the ID is not STR_XML_ZERO, which mirrors the add path.
              db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN_DELETE, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN]);
              // The stored PIN and name are read directly, so every stored user being deleted must
              // carry both. The password is read only for IDs other than STR_XML_ZERO.
              db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME_DELETE, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME]);
              if (db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] != Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO)
              {
                // The pair delete entries reuse the same stored values as the single PIN and name
                // deletes, so the pair removed matches what the user held.
                db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPIN_DELETE_NAME, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME]);
                db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPIN_DELETE_PIN, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN]);
                db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD_DELETE_NAME, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME]);
                db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD_DELETE_PASSWORD, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PASSWORD]);
              }
              db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DELETE);
              AccessRestrictionList.Add((AccessRestriction)db.Clone());
            }
          }
        }
      }  //foreach (AccessRestriction db in arDBList)

      // Local groups and local users exist only in standard mode. This pass needs the user-group
      // and user entries from the earlier pass to be in the output list already.
      if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_STANDARD)
      {
        // Local-group and local-user spec pass. It runs after the user-group and user delete pass,
        // so the list it scans already holds their add, modify, no-action and delete records.
        foreach (AccessRestriction ar in arSpecList)
        {
          // Reset for each spec entry before either local branch is tried.
          bool isFound = false;
          if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
            && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOCALGROUP)
          {
            // Becomes true on the first user-group record that maps to this local group, and that
            // ends the scan.
            bool isSpecNameFound = false;
            // This scan depends on the user-group pass having already written its entries to
            // AccessRestrictionList. A local group is left alone when a user group already in the
            // list resolves, via GetGroup, to a group whose name equals this local group's ID.
            // Moving this pass earlier would let such local groups be processed twice.
            foreach (AccessRestriction accessRestriction in AccessRestrictionList)
            {
              // Only user-group records qualify. Their category was set by the earlier pass, and
              // delete records count as much as adds and modifies.
              if (accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USERGROUP)
              {
                IUserGroup group;
                try
                {
                  // The record's ID must parse as an int because GetGroup takes a numeric ID.
                  // UserFactory.GetInstance().GetComponent() is called again for every record
                  // scanned.
                  group = UserFactory.GetInstance().GetComponent().GetGroup(
                    int.Parse(accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]));
                }
                catch
                {
                  // An ID that does not parse as an int, or a lookup that throws, skips only that
                  // one list entry. The search then goes on with the next entry and is not
                  // aborted.
                  continue;
                }
                // The group's name is compared with the local group's ID, because local groups are
                // identified by their ID alone. A null group fails the test and the scan goes on.
                if (group != null && group.GetGroupName() == ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
                {
                  isSpecNameFound = true;
                  break;
                }
              }
            }
            // Local groups that are already represented by a user group produce no output of their
            // own, neither add nor modify.
            if (!isSpecNameFound)  //local user group must not be changed.
            {
              // The mode test inside this condition is always true here, because the whole block
              // already runs only in standard mode.
              foreach (AccessRestriction db in arDBList)
              {
                if (db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                  && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOCALGROUP
                  && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] == db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]
                  && OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_STANDARD)
                {
                  // Local groups compare roles, user members and local user members. Unlike user
                  // groups, they do not compare description or name.
                  bool IsRoleUpdate = IsUpdateMember(ar, db, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ASSIGNEDROLES);
                  if (!IsRoleUpdate)
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_ROLE, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                  else
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_ROLE,
                      Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }

                  bool IsUserMemberUpdate = IsUpdateMember(ar, db, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USERMEMBERS);
                  if (!IsUserMemberUpdate)
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_USERMEMBER, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                  else
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_USERMEMBER, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }

                  bool IsLocalUserMemberUpdate = IsUpdateMember(ar, db, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOCALUSERMEMBERS);
                  if (!IsLocalUserMemberUpdate)
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_LOCALUSERMEMBER, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                  else
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_LOCALUSERMEMBER, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }

                  // Any of the three member changes makes the local group a modify, provided
                  // member resolution below succeeds.
                  if (IsRoleUpdate || IsUserMemberUpdate || IsLocalUserMemberUpdate)
                  {
                    // When member resolution fails, this local group yields no output on this
                    // match, and isFound stays false.
                    if (!this.SetModifiedMemberToLocalUserGroupAccessRestriction(
                      ar, db))
                    {
                      // Because this continue moves to the next stored entry, the not-found block
                      // after the loop then runs. It adds NAME_ADD and tries resolution again with
                      // no stored group.
                      continue;
                    }
                    // The ID doubles as the name for local groups.
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME_MODIFY,
                      ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);

                    // Modify records get NAME_MODIFY equal to the ID and are cloned only after
                    // resolution succeeded.
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_MODIFY);
                    AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                  }
                  else
                  {
                    // An unchanged local group is emitted as no action without calling member
                    // resolution.
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NOP);
                    AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                  }

                  isFound = true;
                }
              }
              if (!isFound)
              {
                // Local groups use their ID as their name, so the ID is what gets added.
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME_ADD, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);
                // A new local group is added only when its members resolve. Otherwise it is
                // silently left out of the output.
                if (this.SetModifiedMemberToLocalUserGroupAccessRestriction(
                  ar, null))
                {
                  // Resolution runs with a null stored entry here, so only the spec's members are
                  // involved. The add marker is written only when it returns true.
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ADD);
                  AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                }
              }
            }
          }  //if (category == STR_XML_LOCALGROUP)
          else if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
            && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOCALUSER)
          {
            // Becomes true on the first user record that maps to this local user. The changes are
            // then written onto that record and the scan stops.
            bool isSpecNameFound = false;
            foreach (AccessRestriction accessRestriction in AccessRestrictionList)
            {
              // Only user records qualify. For each, the numeric ID is resolved to a user through
              // UserFactory, and the user name is compared with the local user's ID.
              if (accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER)
              {
                IUser user;
                try
                {
                  // Same lookup pattern as for groups: an ID that does not parse, or a lookup that
                  // throws, moves the scan on to the next record.
                  user = UserFactory.GetInstance().GetComponent().GetUser(
                    int.Parse(accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]));
                }
                catch
                {
                  continue;
                }
                // A null user never matches, so a record whose ID resolves to nothing is passed
                // over.
                if (user != null && user.GetUserName() == ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
                {
                  // This branch writes onto the user entry that is already in
                  // AccessRestrictionList, not onto the spec entry. The local user's changes ride
                  // on that existing output record, and no separate local-user record is added.
                  accessRestriction.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME_ADD_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);

                  // The user record's process marker is left as the user pass set it. A user
                  // marked no action can therefore carry changed local-user flags added here.
                  bool IsRoleUpdate = false;
                  // The argument order is reversed here compared with the other calls: the list
                  // entry comes first and the spec entry second.
                  IsRoleUpdate = IsUpdateMember(accessRestriction, ar, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ASSIGNEDROLES);
                  if (!IsRoleUpdate)
                  {
                    accessRestriction.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_ROLE, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                  else
                  {
                    accessRestriction.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_ROLE, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }

                  // Card ID, display name, email, language and PIN are compared between the
                  // local-user spec and the user record, with the same both-sides rule. Each flag
                  // is written onto the record, not onto the spec.
                  bool IsCardIdUpdate = false;
                  if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDID)
                    && accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDID)
                    && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDID] != accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDID])
                  {
                    IsCardIdUpdate = true;
                  }
                  if (!IsCardIdUpdate)
                  {
                    accessRestriction.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_CARDID, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                  else
                  {
                    accessRestriction.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_CARDID, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }

                  bool IsDisplaynameUpdate = false;
                  if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DISPLAYNAME)
                    && accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DISPLAYNAME)
                    && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DISPLAYNAME] != accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DISPLAYNAME])
                  {
                    IsDisplaynameUpdate = true;
                  }
                  if (!IsDisplaynameUpdate)
                  {
                    accessRestriction.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_DISPLAYNAME, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                  else
                  {
                    accessRestriction.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_DISPLAYNAME, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }

                  bool IsEmailaddressUpdate = false;
                  if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EMAILADDRESS)
                    && accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EMAILADDRESS)
                    && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EMAILADDRESS] != accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_EMAILADDRESS])
                  {
                    IsEmailaddressUpdate = true;
                  }
                  if (!IsEmailaddressUpdate)
                  {
                    accessRestriction.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_EMAILADDRESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                  else
                  {
                    accessRestriction.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_EMAILADDRESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }

                  bool IsLanguageUpdate = false;
                  if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LANGUAGE)
                    && accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LANGUAGE)
                    && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LANGUAGE] != accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LANGUAGE])
                  {
                    IsLanguageUpdate = true;
                  }
                  if (!IsLanguageUpdate)
                  {
                    accessRestriction.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_LANGUAGE, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                  else
                  {
                    accessRestriction.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_LANGUAGE, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }

                  // Unlike the user pass, a PIN difference here sets only UPDATE_PIN. No PIN add
                  // or delete entries are written.
                  bool IsPinUpdate = false;
                  if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN)
                    && accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN)
                    && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN] != accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN])
                  {
                    IsPinUpdate = true;
                  }
                  if (!IsPinUpdate)
                  {
                    accessRestriction.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_PIN, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                  else
                  {
                    accessRestriction.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_PIN, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }

                  // Only the record's attributes change, not the list itself, so the enclosing
                  // foreach over AccessRestrictionList is not disturbed before the break.
                  isSpecNameFound = true;
                  break;
                }
              }
            }
            // Only local users that matched no user entry in the output list are compared against
            // the stored local users.
            if (!isSpecNameFound)
            {
              // Stored local users are paired by ID. The loop variable reuses the name
              // accessRestriction but walks arDBList, not the output list.
              foreach (AccessRestriction accessRestriction in arDBList)
              {
                if (accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                  && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOCALUSER
                  && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] == accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
                {
                  // Standard-mode comparison for local users covers only roles and the PIN. The ID
                  // serves as the name.
                  if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_STANDARD)
                  {
                    // The argument order here is spec first and stored second, as in the other
                    // passes.
                    bool IsRoleUpdate = IsUpdateMember(ar, accessRestriction, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ASSIGNEDROLES);
                    if (!IsRoleUpdate)
                    {
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_ROLE, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                    }
                    else
                    {
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_ROLE, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                    }

                    // A PIN change becomes a delete of the stored PIN plus an add of the spec PIN,
                    // as in the user pass but without any name entries.
                    bool IsPINModify = false;
                    if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN)
                      && accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN)
                      && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN] != accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN])
                    {
                      IsPINModify = true;
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN_ADD, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN]);
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN_DELETE, accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN]);
                    }
                    if (!IsPINModify)
                    {
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_PIN, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                    }
                    else
                    {
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_PIN, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                    }

                    // A modified local user is sent with NAME_MODIFY set to its ID.
                    if (IsRoleUpdate || IsPINModify)
                    {
                      // NAME_MODIFY carries the ID, because this comparison uses no separate name
                      // key for local users.
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_MODIFY);
                      AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                    }
                    else
                    {
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NOP);
                      AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                    }

                    // A spec local user that matches neither a user record nor a stored local user
                    // gets no record from this pass, since no add step follows for local users.
                    isFound = true;
                  }
                }
              }
            }
          }  //if (category == STR_XML_LOCALUSER)
        }

        // Stored local groups and local users that are missing from the spec are deleted by ID.
        foreach (AccessRestriction db in arDBList)
        {
          // Delete pass for local groups and local users. It compares IDs only and does not
          // consult the user or user-group records already in the list.
          bool isFoundSpec = false;
          if (db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY))
          {
            if (db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOCALGROUP)
            {
              // A stored local group is kept whenever any spec local group has the same ID, even
              // if that spec entry produced no output of its own.
              foreach (AccessRestriction ar in arSpecList)
              {
                if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                  && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOCALGROUP
                  && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] == ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
                {
                  isFoundSpec = true;
                }
              }
              if (!isFoundSpec)
              {
                // Deleting a local group removes it by ID, which serves as its name.
                db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME_DELETE, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);
                db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DELETE);
                AccessRestrictionList.Add((AccessRestriction)db.Clone());
              }
            }
            else if (db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOCALUSER)
            {
              // Stored local users follow the same ID-only rule as local groups.
              foreach (AccessRestriction ar in arSpecList)
              {
                if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                  && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOCALUSER
                  && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] == ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
                {
                  isFoundSpec = true;
                }
              }
              if (!isFoundSpec)
              {
                // Deleting a local user removes it by ID, which serves as its name.
                db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME_DELETE, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);
                db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DELETE);
                AccessRestrictionList.Add((AccessRestriction)db.Clone());
              }
            }
          }
        }  //foreach (AccessRestriction db in arDBList)
      }
      // The directory setup pass also needs standard mode. It is a separate block from the local
      // passes but is gated by the same test.
      if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_STANDARD)
      {
        foreach (AccessRestriction ar in arSpecList)
        {
          bool isFound = false;
          if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
            && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LDAPAUTHSETUP)
          {
            foreach (AccessRestriction db in arDBList)
            {
              // Every stored directory setup entry matches regardless of ID, so this category is
              // treated as a single setup. More than one stored entry would compare the same spec
              // entry more than once.
              if (db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LDAPAUTHSETUP)
              {
                // Collects every field change for the setup. Each differing field writes a value
                // entry under its _MODIFY key and an UPDATE flag of STR_XML_ONE.
                bool IsModify = false;
                if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DISPLAYNAME)
                  && db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DISPLAYNAME)
                  && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DISPLAYNAME] != db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DISPLAYNAME])
                {
                  IsModify = true;
                  // DISPLAYNAME_MODIFY carries the new spec value. Example: stored display name D1
                  // and spec D2 give DISPLAYNAME_MODIFY D2 and UPDATE_DISPLAYNAME one.
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DISPLAYNAME_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DISPLAYNAME]);
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_DISPLAYNAME, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                }
                else
                {
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_DISPLAYNAME, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                }
                // Mail address, language and group follow the display-name pattern. This pass
                // reads the STR_XML_MAILADDRESS key, not the STR_XML_EMAILADDRESS key used for
                // users.
                if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_MAILADDRESS)
                  && db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_MAILADDRESS)
                  && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_MAILADDRESS] != db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_MAILADDRESS])
                {
                  IsModify = true;
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_MAILADDRESS_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_MAILADDRESS]);
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_MAILADDRESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                }
                else
                {
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_MAILADDRESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                }
                if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LANGUAGE)
                  && db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LANGUAGE)
                  && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LANGUAGE] != db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LANGUAGE])
                {
                  IsModify = true;
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LANGUAGE_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LANGUAGE]);
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_LANGUAGE, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                }
                else
                {
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_LANGUAGE, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                }
                if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_GROUP)
                  && db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_GROUP)
                  && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_GROUP] != db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_GROUP])
                {
                  IsModify = true;
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_GROUP_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_GROUP]);
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_GROUP, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                }
                else
                {
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_GROUP, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                }
                // The empty test is nested inside the difference test. An empty spec value equal
                // to an empty stored value therefore takes the unchanged branch, and no restore
                // copy is made.
                if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDINFO)
                  && db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDINFO)
                  && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDINFO] != db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDINFO])
                {
                  // An empty or null card value in the spec means "keep the stored value". The
                  // stored value is copied back into the spec entry, a restore copy is kept under
                  // the restore key, and the field is not counted as a change.
                  if ((ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDINFO] == null)
                    || (ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDINFO] == String.Empty))
                  {
                    if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LDAPAUTHSETUP_CARDINFO_RESTORE))
                    {
                      // The restore key may already exist on the spec entry, so it is overwritten
                      // rather than added.
                      ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LDAPAUTHSETUP_CARDINFO_RESTORE] =
                        db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDINFO];
                    }
                    else
                    {
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LDAPAUTHSETUP_CARDINFO_RESTORE,
                        db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDINFO]);
                    }
                    // Overwrites the spec entry's own card value with the stored one, so that
                    // value is what the entry holds when it is cloned below. No UPDATE_CARDINFO
                    // key is written on this path.
                    ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDINFO] =
                      db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDINFO];
                  }
                  else
                  {
                    // A non-empty differing value counts as a change, and CARDINFO_MODIFY holds
                    // the new spec value.
                    IsModify = true;
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDINFO_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDINFO]);
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_CARDINFO, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }
                }
                else
                {
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_CARDINFO, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                }

                if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ASSIGNEDPIN)
                  && db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ASSIGNEDPIN)
                  && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ASSIGNEDPIN] != db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ASSIGNEDPIN])
                {
                  // Handled the same way as the card value: an empty assigned PIN in the spec
                  // keeps the stored PIN, leaves a restore copy, and counts as no change.
                  if ((ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ASSIGNEDPIN] == null)
                    || (ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ASSIGNEDPIN] == String.Empty))
                  {
                    if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LDAPAUTHSETUP_ASSIGNEDPIN_RESTORE))
                    {
                      ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LDAPAUTHSETUP_ASSIGNEDPIN_RESTORE] =
                        db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ASSIGNEDPIN];
                    }
                    else
                    {
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LDAPAUTHSETUP_ASSIGNEDPIN_RESTORE,
                        db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ASSIGNEDPIN]);
                    }
                    // As with the card value, the stored assigned PIN replaces the spec value, and
                    // no UPDATE_ASSIGNEDPIN key is written on this path.
                    ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ASSIGNEDPIN] =
                      db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ASSIGNEDPIN];
                  }
                  else
                  {
                    IsModify = true;
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ASSIGNEDPIN_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ASSIGNEDPIN]);
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_ASSIGNEDPIN, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }
                }
                else
                {
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_ASSIGNEDPIN, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                }

                // Cache info and cache period follow the plain rule: a change is flagged only when
                // both sides hold the key and the values differ.
                if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CACHEINFO)
                  && db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CACHEINFO)
                  && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CACHEINFO] != db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CACHEINFO])
                {
                  IsModify = true;
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CACHEINFO_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CACHEINFO]);
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_CACHEINFO, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                }
                else
                {
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_CACHEINFO, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                }

                if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CACHEPERIOD)
                  && db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CACHEPERIOD)
                  && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CACHEPERIOD] != db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CACHEPERIOD])
                {
                  IsModify = true;
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CACHEPERIOD_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CACHEPERIOD]);
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_CACHEPERIOD, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                }
                else
                {
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_CACHEPERIOD, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                }

                // Rules are compared only when both sides have them. When either side lacks rules,
                // the flag is set to unchanged.
                if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_RULES)
                    && db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_RULES))
                {
                  // CheckUpdateRules compares the rule sets, and a true result is read as a
                  // difference. Only the UPDATE_RULES flag is written here, with no rules value
                  // entry.
                  if (this.CheckUpdateRules(ar, db))
                  {
                    IsModify = true;
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_RULES, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                  }
                  else
                  {
                    ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_RULES, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                  }
                }
                else
                {
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_RULES, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                }

                // An unchanged setup is still emitted, as no action, so the output always carries
                // one record per matched setup.
                if (IsModify)
                {
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_MODIFY);
                  AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                }
                else
                {
                  // A matched setup with no differences is still emitted as no action, carrying
                  // all its zero flags.
                  ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NOP);
                  AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                }
                // Set inside the stored loop, so a spec setup reaches the not-found block only
                // when no stored setup exists at all.
                isFound = true;
              }  //if (db category == STR_XML_LDAPAUTHSETUP)
            }  //foreach (AccessRestriction db in arDBList)
            // When no stored directory setup exists, the spec entry is still marked modify, not
            // add. Every field present in the spec is flagged as changed. Example: a spec with
            // only a display name and a language produces two update flags set to STR_XML_ONE and
            // no other flags.
            if (!isFound)
            {
              // Each field present in the spec writes its value entry and a one flag. Absent
              // fields get no flag at all, whereas the matched path writes zeros.
              if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DISPLAYNAME))
              {
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DISPLAYNAME_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DISPLAYNAME]);
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_DISPLAYNAME, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
              }
              if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_MAILADDRESS))
              {
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_MAILADDRESS_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_MAILADDRESS]);
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_MAILADDRESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
              }
              if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LANGUAGE))
              {
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LANGUAGE_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LANGUAGE]);
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_LANGUAGE, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
              }
              if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_GROUP))
              {
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_GROUP_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_GROUP]);
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_GROUP, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
              }
              // An empty spec card value is not replaced here. With nothing stored, it is sent as
              // it is in CARDINFO_MODIFY.
              if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDINFO))
              {
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDINFO_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CARDINFO]);
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_CARDINFO, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
              }
              if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ASSIGNEDPIN))
              {
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ASSIGNEDPIN_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ASSIGNEDPIN]);
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_ASSIGNEDPIN, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
              }
              if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CACHEINFO))
              {
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CACHEINFO_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CACHEINFO]);
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_CACHEINFO, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
              }
              if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CACHEPERIOD))
              {
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CACHEPERIOD_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CACHEPERIOD]);
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_CACHEPERIOD, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
              }
              if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_RULES))
              {
                // With no stored rules to compare against, the whole rule set from the spec is
                // carried as the rules to add.
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_RULES, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_RULES_ADD, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_RULES]);
              }
              // The process marker is modify even when the spec carries none of the listed fields.
              ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_MODIFY);
              AccessRestrictionList.Add((AccessRestriction)ar.Clone());
            }
          }
        }  //foreach (AccessRestriction ar in arSpecList)
      }  //if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_STANDARD) {

      // The PIN, name-PIN, name-password and login passes run only in NONSUPPORT and LEGACY modes.
      if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NONSUPPORT || OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LEGACY)
      {
        // PIN spec pass. In these modes the ownership tests scan an output list that holds only
        // user-group and user records, because the role, local and directory passes did not run.
        foreach (AccessRestriction ar in arSpecList)
        {
          bool isFound = false;
          if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
            && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN)
          {
            bool isSpecNameFound = false;
            // A PIN spec entry is considered owned by a user when some user entry in the output
            // list has a PIN equal to this entry's ID. That list includes users marked for add,
            // modify, no action and delete, so the check relies on the user pass having run
            // earlier.
            foreach (AccessRestriction accessRestriction in AccessRestrictionList)
            {
              // The user record's PIN key is read without a check, so every user record in the
              // list is expected to carry one. Add, modify, no-action and delete users all take
              // part.
              if (accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER
                && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN] == ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
              {
                // No break: the scan continues over the whole list, though a single match is
                // enough.
                isSpecNameFound = true;
              }
            }  //foreach (AccessRestriction accessRestriction in AccessRestrictionList)
            // A PIN owned by a user is handled through that user's own PIN flags. For that reason
            // it is neither compared here nor added as a separate entry.
            if (!isSpecNameFound)  //user pin must not be changed.
            {
              // Ownership of each stored PIN is tested again for every spec PIN, so this step
              // scans the output list once per stored PIN per spec PIN.
              foreach (AccessRestriction db in arDBList)
              {
                if (db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                  && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN)
                {
                  bool isDBNameFound = false;
                  foreach (AccessRestriction accessRestriction in AccessRestrictionList)
                  {
                    if (accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                      && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER
                      && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN] == db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
                    {
                      isDBNameFound = true;
                    }
                  }  //foreach (AccessRestriction accessRestriction in AccessRestrictionList)
                  // A stored PIN that is owned by a user is skipped, even when its ID equals the
                  // spec entry's ID.
                  if (!isDBNameFound && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] == db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
                  {
                    // Only the ACL is compared. The PIN value is the ID itself, so an ID match
                    // already means the same PIN.
                    bool IsAclUpdate = IsUpdateAcl(ar, db);
                    if (!IsAclUpdate)
                    {
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_ACL, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                    }
                    else
                    {
                      // An ACL change re-sends the PIN under its ID as a modify.
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_ACL, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                    }
                    if (IsAclUpdate)
                    {
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_MODIFY);
                      AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                    }
                    else
                    {
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NOP);
                      AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                    }
                    // Set only when a stored PIN with the same ID was compared, which keeps the
                    // spec PIN out of the add path.
                    isFound = true;
                  }
                }
              }
              // A PIN spec entry not owned by a user and not stored is added, with its ID as the
              // PIN.
              if (!isFound)
              {
                // PIN_ADD takes the spec ID, just as PIN_MODIFY and PIN_DELETE use the ID in this
                // pass.
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN_ADD, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ADD);
                AccessRestrictionList.Add((AccessRestriction)ar.Clone());
              }
            }
          }
        }  //foreach (AccessRestriction ar in arSpecList)

        // PIN delete pass. PIN records added by the spec pass are already in the list, but they
        // are not user records, so they do not affect ownership.
        foreach (AccessRestriction db in arDBList)
        {
          bool isFoundSpec = false;
          if (db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
            && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN)
          {
            // The delete pass applies the same ownership rule as the add pass: a stored PIN owned
            // by a user is never deleted here.
            bool isDBNameFound = false;
            foreach (AccessRestriction accessRestriction in AccessRestrictionList)
            {
              if (accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER
                && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN] == db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
              {
                isDBNameFound = true;
              }
            }
            // A stored PIN owned by a user record is left out of deletion entirely, even when the
            // spec does not list it.
            if (!isDBNameFound)
            {
              foreach (AccessRestriction ar in arSpecList)
              {
                if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                  && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN)
                {
                  // Each spec PIN's ownership is computed again here, inside the loop over stored
                  // entries.
                  bool isSpecNameFound = false;
                  foreach (AccessRestriction accessRestriction in AccessRestrictionList)
                  {
                    if (accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                      && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER
                      && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN] == ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
                    {
                      isSpecNameFound = true;
                    }
                  }
                  // A stored PIN is kept only when a spec PIN with the same ID exists that is not
                  // itself owned by a user.
                  if (!isSpecNameFound && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] == ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
                  {
                    // Example: stored PIN P1 is kept when the spec lists PIN P1 and no user record
                    // carries P1. If a user record carries P1, the ownership check above has
                    // already skipped P1.
                    isFoundSpec = true;
                  }
                }
              }
              if (!isFoundSpec)
              {
                // A stored PIN with no matching spec entry is deleted, with its ID as the PIN.
                db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN_DELETE, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);
                db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DELETE);
                AccessRestrictionList.Add((AccessRestriction)db.Clone());
              }
            }
          }
        }  //foreach (AccessRestriction db in arDBList)
      }  //if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NONSUPPORT || OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LEGACY) {

      // The name-PIN pass has the same two-step shape as the PIN pass, but ownership is decided by
      // user name rather than by user PIN.
      if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NONSUPPORT || OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LEGACY)
      {
        foreach (AccessRestriction ar in arSpecList)
        {
          bool isFound = false;
          if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
            && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPIN)
          {
            // Name-PIN entries are tied to users by user name, not by PIN as in the PIN pass: a
            // user entry's name must equal this entry's ID.
            bool isSpecNameFound = false;
            foreach (AccessRestriction accessRestriction in AccessRestrictionList)
            {
              // The user record's name key is read without a check, so user records are expected
              // to carry a name.
              if (accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER
                && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME] == ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
              {
                isSpecNameFound = true;
              }
            }  //foreach (AccessRestriction accessRestriction in AccessRestrictionList) {
            if (!isSpecNameFound)  //user namepin must not be changed.
            {
              foreach (AccessRestriction db in arDBList)
              {
                if (db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                  && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPIN)
                {
                  bool isDBNameFound = false;
                  foreach (AccessRestriction accessRestriction in AccessRestrictionList)
                  {
                    if (accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                      && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER
                      && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME] == db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
                    {
                      isDBNameFound = true;
                    }
                  }
                  // The stored pair is compared only when no user owns its ID and the IDs are
                  // equal.
                  if (!isDBNameFound && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] == db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
                  {
                    // For name-PIN entries the ID is the name, so only the PIN value can differ. A
                    // PIN difference is recorded as a delete of the old pair plus an add of the
                    // new pair.
                    bool IsNameModify = false;
                    // Example: pair N1 with stored PIN P1 and spec PIN P2 gives add N1 and P2,
                    // delete N1 and P1, and UPDATE_NAMEPIN one.
                    if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN)
                      && db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN)
                      && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN] != db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN])
                    {
                      IsNameModify = true;
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPIN_ADD_NAME, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPIN_ADD_PIN, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN]);
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPIN_DELETE_NAME, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPIN_DELETE_PIN, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN]);
                    }
                    if (!IsNameModify)
                    {
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_NAMEPIN, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                    }
                    else
                    {
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_NAMEPIN, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                    }
                    if (IsNameModify)
                    {
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_MODIFY);
                      AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                    }
                    else
                    {
                      // An equal PIN, or a PIN missing on one side, leaves the pair marked no
                      // action with a zero flag.
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NOP);
                      AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                    }
                    isFound = true;
                  }
                }
              }
              // A new name-PIN pair is added using the ID as the name.
              if (!isFound)
              {
                // The spec PIN is read directly, so a new name-PIN entry is expected to carry a
                // PIN key.
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPIN_ADD_NAME, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPIN_ADD_PIN, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN]);
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ADD);
                AccessRestrictionList.Add((AccessRestriction)ar.Clone());
              }
            }
          }
        }  //foreach (AccessRestriction ar in arSpecList)

        // Delete pass for name-PIN pairs. It applies the same ownership exclusion on the stored
        // side and the spec side as the PIN delete pass.
        foreach (AccessRestriction db in arDBList)
        {
          bool isFoundSpec = false;
          if (db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPIN)
          {
            bool isDBNameFound = false;
            foreach (AccessRestriction accessRestriction in AccessRestrictionList)
            {
              if (accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER
                && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME] == db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
              {
                isDBNameFound = true;
              }
            }  //foreach (AccessRestriction accessRestriction in AccessRestrictionList) {
            if (!isDBNameFound)
            {
              foreach (AccessRestriction ar in arSpecList)
              {
                if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                  && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPIN)
                {
                  bool isSpecNameFound = false;
                  foreach (AccessRestriction accessRestriction in AccessRestrictionList)
                  {
                    if (accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                      && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER
                      && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME] == ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
                    {
                      isSpecNameFound = true;
                    }
                  }
                  if (!isSpecNameFound && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] == ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
                  {
                    isFoundSpec = true;
                  }
                }
              }
              if (!isFoundSpec)
              {
                // Deleting a name-PIN pair removes both the name (the ID) and the stored PIN.
                db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPIN_DELETE_NAME, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);
                // The stored PIN is read without a check, so stored name-PIN pairs are expected to
                // carry one.
                db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPIN_DELETE_PIN, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PIN]);
                db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DELETE);
                AccessRestrictionList.Add((AccessRestriction)db.Clone());
              }
            }
          }
        }  //foreach (AccessRestriction db in arDBList)
      }  //if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NONSUPPORT || OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LEGACY) {

      // The name-password pass has the same shape as the name-PIN pass, with the password in place
      // of the PIN.
      if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NONSUPPORT || OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LEGACY)
      {
        foreach (AccessRestriction ar in arSpecList)
        {
          bool isFound = false;
          if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
            && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD)
          {
            // Name-password entries use the same ownership rule as name-PIN entries: a user entry
            // whose name equals this entry's ID owns it.
            bool isSpecNameFound = false;
            foreach (AccessRestriction accessRestriction in AccessRestrictionList)
            {
              if (accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER
                && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME] == ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
              {
                isSpecNameFound = true;
              }
            }  //foreach (AccessRestriction accessRestriction in AccessRestrictionList)
            if (!isSpecNameFound)  //user namepassword must not be changed.
            {
              foreach (AccessRestriction db in arDBList)
              {
                if (db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                  && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD)
                {
                  bool isDBNameFound = false;
                  foreach (AccessRestriction accessRestriction in AccessRestrictionList)
                  {
                    if (accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                      && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER
                      && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME] == db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
                    {
                      isDBNameFound = true;
                    }
                  }  //foreach (AccessRestriction accessRestriction in AccessRestrictionList) {
                  if (!isDBNameFound && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] == db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
                  {
                    bool IsNameModify = false;
                    // Only the password can differ for a name-password pair. A difference is sent
                    // as a delete of the old pair plus an add of the new one.
                    if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PASSWORD)
                      && db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PASSWORD)
                      && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PASSWORD] != db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PASSWORD])
                    {
                      IsNameModify = true;
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD_ADD_NAME, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD_ADD_PASSWORD, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PASSWORD]);
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD_DELETE_NAME, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD_DELETE_PASSWORD, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PASSWORD]);
                    }
                    if (!IsNameModify)
                    {
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_NAMEPASSWORD, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                    }
                    else
                    {
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_NAMEPASSWORD, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                    }
                    if (IsNameModify)
                    {
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_MODIFY);
                      AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                    }
                    else
                    {
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NOP);
                      // An equal password, or one missing on either side, leaves the pair marked
                      // no action.
                      AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                    }
                    isFound = true;
                  }
                }
              }
              // A new name-password pair is added using the ID as the name.
              if (!isFound)
              {
                // The spec password is read directly, so a new name-password pair is expected to
                // carry one.
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD_ADD_NAME, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD_ADD_PASSWORD, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PASSWORD]);
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ADD);
                AccessRestrictionList.Add((AccessRestriction)ar.Clone());
              }
            }
          }
        }  //foreach (AccessRestriction ar in arSpecList) {

        // Delete pass for name-password pairs. Ownership by a user name keeps a stored pair even
        // when the spec omits it.
        foreach (AccessRestriction db in arDBList)
        {
          bool isFoundSpec = false;
          if (db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
            && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD)
          {
            bool isDBNameFound = false;
            foreach (AccessRestriction accessRestriction in AccessRestrictionList)
            {
              if (accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER
                && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME] == db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
              {
                isDBNameFound = true;
              }
            }  //foreach (AccessRestriction accessRestriction in AccessRestrictionList)
            if (!isDBNameFound)
            {
              foreach (AccessRestriction ar in arSpecList)
              {
                if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                  && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD)
                {
                  bool isSpecNameFound = false;
                  foreach (AccessRestriction accessRestriction in AccessRestrictionList)
                  {
                    if (accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                      && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER
                      && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME] == ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
                    {
                      isSpecNameFound = true;
                    }
                  }
                  if (!isSpecNameFound && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] == ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
                  {
                    isFoundSpec = true;
                  }
                }
              }
              if (!isFoundSpec)
              {
                // Deleting a name-password pair removes both the name (the ID) and the stored
                // password.
                db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD_DELETE_NAME, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);
                // The stored password is read without a check, so stored pairs are expected to
                // carry one.
                db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAMEPASSWORD_DELETE_PASSWORD, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PASSWORD]);
                db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DELETE);
                AccessRestrictionList.Add((AccessRestriction)db.Clone());
              }
            }
          }
        }  //foreach (AccessRestriction db in arDBList)
      }  //if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NONSUPPORT || OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LEGACY) {

      // Login pass. It is the last block, so login records end the output list, and ownership
      // again goes by user name.
      if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NONSUPPORT || OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LEGACY)
      {
        foreach (AccessRestriction ar in arSpecList)
        {
          bool isFound = false;
          if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
            && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOGIN)
          {
            // Login entries use the same ownership rule as name-PIN entries: a user entry whose
            // name equals this entry's ID owns it.
            bool isSpecNameFound = false;
            foreach (AccessRestriction accessRestriction in AccessRestrictionList)
            {
              if (accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER
                && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME] == ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
              {
                isSpecNameFound = true;
              }
            }  //foreach (AccessRestriction accessRestriction in AccessRestrictionList)
            if (!isSpecNameFound)  //user login must not be changed.
            {
              foreach (AccessRestriction db in arDBList)
              {
                if (db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                  && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOGIN)
                {
                  bool isDBNameFound = false;
                  foreach (AccessRestriction accessRestriction in AccessRestrictionList)
                  {
                    if (accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                      && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER
                      && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME] == db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
                    {
                      isDBNameFound = true;
                    }
                  }  //foreach (AccessRestriction accessRestriction in AccessRestrictionList) {
                  // The IDs must match and the stored login must not be owned by any user record.
                  if (!isDBNameFound && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] == db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
                  {
                    // Logins are compared only by ACL. A change re-sends the login name, which is
                    // the ID, as a modify.
                    bool IsAclUpdate = IsUpdateAcl(ar, db);
                    if (!IsAclUpdate)
                    {
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_ACL, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ZERO);
                    }
                    else
                    {
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME_MODIFY, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_UPDATE_ACL, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ONE);
                    }
                    if (IsAclUpdate)
                    {
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_MODIFY);
                      AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                    }
                    else
                    {
                      ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NOP);
                      AccessRestrictionList.Add((AccessRestriction)ar.Clone());
                    }
                    isFound = true;
                  }
                }
              }
              // A new login is added under its ID as the name.
              if (!isFound)
              {
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME_ADD, ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);
                ar.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ADD);
                AccessRestrictionList.Add((AccessRestriction)ar.Clone());
              }
            }
          }
        }  //foreach (AccessRestriction ar in arSpecList) {

        // Login delete pass and the final step. Stored logins owned by a user record, or matched
        // by an unowned spec login, are kept.
        foreach (AccessRestriction db in arDBList)
        {
          bool isFoundSpec = false;
          if (db.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
            && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOGIN)
          {
            bool isDBNameFound = false;
            foreach (AccessRestriction accessRestriction in AccessRestrictionList)
            {
              if (accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER
                && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME] == db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
              {
                isDBNameFound = true;
              }
            }
            if (!isDBNameFound)
            {
              foreach (AccessRestriction ar in arSpecList)
              {
                if (ar.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                  && ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LOGIN)
                {
                  bool isSpecNameFound = false;
                  foreach (AccessRestriction accessRestriction in AccessRestrictionList)
                  {
                    if (accessRestriction.Attributes.ContainsKey(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY)
                      && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_CATEGORY] == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_USER
                      && accessRestriction.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME] == ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
                    {
                      isSpecNameFound = true;
                    }
                  }
                  // A spec login owned by a user does not protect a stored login with the same ID.
                  // Such a stored login is deleted unless a user owns it too.
                  if (!isSpecNameFound && db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID] == ar.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID])
                  {
                    isFoundSpec = true;
                  }
                }
              }
              if (!isFoundSpec)
              {
                // A stored login with no matching spec entry is deleted by ID.
                db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NAME_DELETE, db.Attributes[Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_ID]);
                db.Attributes.Add(Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_PROCESS, Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_DELETE);
                AccessRestrictionList.Add((AccessRestriction)db.Clone());
              }
            }
          }
        }  //foreach (AccessRestriction db in arDBList)
      }  //if (OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_NONSUPPORT || OpenApiMode == Ralmevex.Valronia.Biz.AccessControl.Properties.Resources.STR_XML_LEGACY) {
    }
  }
}
