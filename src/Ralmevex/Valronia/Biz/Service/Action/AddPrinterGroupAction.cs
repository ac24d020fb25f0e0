/*
 * Creates a printer group with the given display name, copies every supplied property onto it,
 * saves it, and returns the group as the action's result.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
	public class AddPrinterGroupAction : Action
	{
		private readonly string _displayName;
		private readonly Dictionary<string, string> _properties;

		public AddPrinterGroupAction(string displayName, Dictionary<string, string> properties)
		{
			_displayName = displayName;
			_properties = properties;
			// The dictionary is the caller's own instance, so replacing "WebPassword" here also
			// changes the caller's copy to the converted value.
			if (properties.ContainsKey("WebPassword"))
			{
				_properties["WebPassword"] = DecryptedPasswordData(properties["WebPassword"]);
			}
		}

		public override void DoExecute(Action act)
		{
			IPrinterComponent printerComponent = PrinterFactory.GetInstance().GetComponent();
			IPrinterGroup group = printerComponent.AddPrinterGroup(_displayName);
			foreach (KeyValuePair<string, string> property in _properties)
			{
				if (property.Key == "Map")
				{
					int map;
					// Only the "Map" entry goes to SetMap; a value that is not an integer, such as
					// "abc", is stored as map 0.
					group.SetMap(int.TryParse(property.Value, out map) ? map : 0);
				}
				else
				{
					group.SetProperty(property.Key, property.Value);
				}
			}
			group.Save();
			act.SetResult(group);
		}
	}
}
