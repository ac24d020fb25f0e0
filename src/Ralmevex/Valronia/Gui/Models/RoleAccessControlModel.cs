/*
 * Holds a role's ID, description and permission list, plus two result strings and a
 * two-dimensional user table.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Gui.Services.Printer;
using Ralmevex.Valronia.Gui.Services.User;

namespace Ralmevex.Valronia.Gui.Models
{
    public class RoleAccessControlModel
    {
        /// <summary>
        /// Unlike the other members, this one and SelectUserResut are public fields, not
        /// properties.
        /// </summary>
        public string AllUserResut;

        public string SelectUserResut;

        public string RoleId { get; set; }

        public string Description { get; set; }

        public List<PermissionModel> PermissionModelList { get; set; }

        public string[,] GaiaAllUserList { get; set; }

    }
}
