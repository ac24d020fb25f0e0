/*
 * Reads a default and a custom cost-profile XML file under a base directory taken from a system
 * setting, merges their cost entries into one formula tree, and derives per-supply unit costs for
 * a printer. Toner, drum, belt and fuser costs come from a spec element, from maxima reported by
 * the printer, and from limits cached per printer. GetInstance hands out one shared object, but
 * every reader reloads the files on each call, so no XML is kept between calls. AddFormula,
 * DeleteFormula and UpdateFormula rewrite the whole custom file. Per-printer limits and the chosen
 * formula name are stored through DatabaseAccessor, keyed by the printer id. Most read failures
 * return null, 0 or 1 instead of throwing.
 */
namespace Ralmevex.Valronia.Biz.JobAccount
{
	using System;
	using System.IO;
	using System.Xml;
	using System.Collections.Generic;
	using System.Globalization;
	using Ralmevex.Valronia.Biz.Common.Setting;
	using Ralmevex.Valronia.Biz.Common.Printer;
	using Ralmevex.Valronia.Biz.Common.User;
	using Ralmevex.Valronia.Biz.Common.AccessControl;
    using Ralmevex.Valronia.Biz.Common.SystemMonitor;
	using Ralmevex.Valronia.Biz.JobAccount.Properties;

	/// <summary>
	/// The only state is the shared instance. Each method re-reads files and settings, so its
	/// result reflects changes made between calls.
	/// </summary>
	internal class JobAccountFormulaManager
	{

		#region Variables and Constants

		/// <summary>
		/// Set by GetInstance on its first call and reused by every later call.
		/// </summary>
		static JobAccountFormulaManager jobAccountFormulaManager;

		#endregion


		#region Methods

		/// <summary>
		/// Creates the instance on the first call and returns that same object afterwards.
		/// </summary>
		public static JobAccountFormulaManager GetInstance()
		{
			if (jobAccountFormulaManager == null)
			{
				jobAccountFormulaManager = new JobAccountFormulaManager();
			}
			return jobAccountFormulaManager;
		}

		//
		// CostProfile.xml
		//
		public XmlElement GetCostProfile()
		{
			// load default.xml
			XmlDocument xdoc = new XmlDocument();
			// With no resolver, loading does not fetch external DTDs or entities that the profile
			// file refers to.
			xdoc.XmlResolver = null;
			string gaiaPath;
			try
			{
				// A throw or a null from the settings lookup makes the method return null, so
				// callers see the same result as for a missing profile.
				gaiaPath = SettingFactory.GetInstance().GetComponent().GetSystemSetting(JobAccount.Properties.Resources.STR_GAIAABSPATH);
			}
			catch
			{
				return null;
			}
			if (gaiaPath == null)
			{
				return null;
			}
			// Path.Combine places the relative profile path under the base directory. If the
			// resource value is a rooted path, Combine returns it unchanged.
			string filePath = Path.Combine(gaiaPath, JobAccount.Properties.Resources.STR_DEFAULTCOSTPROFILEPATH);
			if (filePath != null)
			{
				try
				{
					// Any load failure, whether a missing file or malformed XML, returns null
					// instead of throwing.
					xdoc.Load(filePath);
				}
				catch(Exception)
				{
					return null;
				}
				// The root is returned still attached to this freshly loaded document, so edits by
				// callers never reach the file.
				return xdoc.DocumentElement;
			}
			return null;
		}

		//
		// CustomCostProfile.xml
		//
		public XmlElement GetCustomFormula()
		{
			// Uses the same steps as GetCostProfile but reads the custom file.
			// GetAllPrinterFormula treats a null result here as "no custom entries".
			XmlDocument xdoc = new XmlDocument();
			xdoc.XmlResolver = null;
			string gaiaPath;
			try
			{
				gaiaPath = SettingFactory.GetInstance().GetComponent().GetSystemSetting(JobAccount.Properties.Resources.STR_GAIAABSPATH);
			}
			catch
			{
				return null;
			}
			if (gaiaPath == null)
			{
				return null;
			}
			string filePath = Path.Combine(gaiaPath, JobAccount.Properties.Resources.STR_CUSTOMCOSTPROFILEPATH);
			if (filePath != null)
			{
				try
				{
					xdoc.Load(filePath);
				}
				catch(Exception)
				{
					return null;
				}
				return xdoc.DocumentElement;
			}
			return null;
		}

		/// <summary>
		/// Returns a new formula root holding every cost entry of the default profile, each padded
		/// with any enable flags it lacks, followed by every custom cost entry unchanged. A missing
		/// base path or an unreadable default file gives null, while an unreadable custom file only
		/// drops the custom part. An id can appear in both files; callers that scan in document
		/// order, such as GetFormula, find the default entry first.
		/// </summary>
		public XmlElement GetAllPrinterFormula()
		{
			XmlDocument xdjacost = new XmlDocument();
			// The root is never appended to its own document. It serves as a detached container
			// for the imported copies.
			XmlElement result = xdjacost.CreateElement(Resources.STR_XML_FORMULA);

			XmlDocument xddocdefaultcost = new XmlDocument();
			xddocdefaultcost.XmlResolver = null;
			string gaiaPath;
			string filePath;
			try
			{
				gaiaPath = SettingFactory.GetInstance().GetComponent().GetSystemSetting(JobAccount.Properties.Resources.STR_GAIAABSPATH);
			}
			catch
			{
				return null;
			}
			if (gaiaPath == null)
			{
				return null;
			}
			filePath = Path.Combine(gaiaPath, Resources.STR_DEFAULTCOSTPROFILEPATH);
			if (filePath != null)
			{
				try
				{
					xddocdefaultcost.Load(filePath);
				}
				catch (Exception)
				{
					return null;
				}
				if (xddocdefaultcost.DocumentElement == null)
				{
					return null;
				}
				// GetElementsByTagName searches every descendant, so cost elements nested at any
				// depth are collected, not only direct children of the root.
				XmlNodeList costlist = xddocdefaultcost.DocumentElement.GetElementsByTagName(Resources.STR_XML_COST);
				for (int nIndex = 0; nIndex < costlist.Count; nIndex ++)
				{
					XmlElement node = (XmlElement)(costlist.Item(nIndex));
					// A flag found anywhere under the entry counts as present and keeps its value.
					// Only the page and toner-limit flags are filled with STR_ONE; every other
					// missing flag gets STR_ZERO.
					if (node.GetElementsByTagName(Resources.STR_XML_PAPERENABLE).Count== 0)
					{
						XmlElement papernodeenable = xddocdefaultcost.CreateElement(Resources.STR_XML_PAPERENABLE);
						papernodeenable.InnerText = Resources.STR_ZERO;
						node.AppendChild(papernodeenable);																
					}
					if (node.GetElementsByTagName(Resources.STR_XML_PAGEENABLE).Count== 0)
					{
						XmlElement pagenodeenable = xddocdefaultcost.CreateElement(Resources.STR_XML_PAGEENABLE);
						pagenodeenable.InnerText = Resources.STR_ONE;
						node.AppendChild(pagenodeenable);
					}
					// Toner
					if (node.GetElementsByTagName(Resources.STR_XML_TONERENABLE).Count== 0)
					{
						XmlElement pagenodeenable = xddocdefaultcost.CreateElement(Resources.STR_XML_TONERENABLE);
						pagenodeenable.InnerText = Resources.STR_ZERO;
						node.AppendChild(pagenodeenable);
					}
					if (node.GetElementsByTagName(Resources.STR_XML_DRUMENABLE).Count== 0)
					{
						XmlElement pagenodeenable = xddocdefaultcost.CreateElement(Resources.STR_XML_DRUMENABLE);
						pagenodeenable.InnerText = Resources.STR_ZERO;
						node.AppendChild(pagenodeenable);
					}
					if (node.GetElementsByTagName(Resources.STR_XML_BELTFUSERENABLE).Count== 0)
					{
						XmlElement pagenodeenable = xddocdefaultcost.CreateElement(Resources.STR_XML_BELTFUSERENABLE);
						pagenodeenable.InnerText = Resources.STR_ZERO;
						node.AppendChild(pagenodeenable);
					}
					if (node.GetElementsByTagName(Resources.STR_XML_STAPLEENABLE).Count== 0)
					{
						XmlElement pagenodeenable = xddocdefaultcost.CreateElement(Resources.STR_XML_STAPLEENABLE);
						pagenodeenable.InnerText = Resources.STR_ZERO;
						node.AppendChild(pagenodeenable);
					}
					if (node.GetElementsByTagName(Resources.STR_XML_MEDIASIZEENABLE).Count== 0)
					{
						XmlElement mediasizenodeenable = xddocdefaultcost.CreateElement(Resources.STR_XML_MEDIASIZEENABLE);
						mediasizenodeenable.InnerText = Resources.STR_ZERO;
						node.AppendChild(mediasizenodeenable);
					}
					if (node.GetElementsByTagName(Resources.STR_XML_MEDIATYPEENABLE).Count== 0)
					{
						XmlElement nodeenable = xddocdefaultcost.CreateElement(Resources.STR_XML_MEDIATYPEENABLE);
						nodeenable.InnerText = Resources.STR_ZERO;
						node.AppendChild(nodeenable);
					}
					if (node.GetElementsByTagName(Resources.STR_XML_TRAYENABLE).Count== 0)
					{
						XmlElement nodeenable = xddocdefaultcost.CreateElement(Resources.STR_XML_TRAYENABLE);
						nodeenable.InnerText = Resources.STR_ZERO;
						node.AppendChild(nodeenable);
					}
					if (node.GetElementsByTagName(Resources.STR_XML_TONERLIMITENABLE).Count== 0)
					{
						XmlElement nodeenable = xddocdefaultcost.CreateElement(Resources.STR_XML_TONERLIMITENABLE);
						nodeenable.InnerText = Resources.STR_ONE;
						node.AppendChild(nodeenable);
					}

					// The deep import copies the padded entry into the result. The default file is
					// never saved, so the padding exists only in the returned tree.
					result.AppendChild(xdjacost.ImportNode(node, true));
				}
			}
			// Custom entries are appended after the defaults with no padding and no id check.
			XmlElement xdoccustomcost = GetCustomFormula();
			if (xdoccustomcost != null)
			{
				XmlNodeList costlist = xdoccustomcost.GetElementsByTagName(Resources.STR_XML_COST);
				for (int nIndex = 0; nIndex < costlist.Count; nIndex ++)
				{
					XmlElement node = (XmlElement)(costlist.Item(nIndex));
					result.AppendChild(xdjacost.ImportNode(node, true));
				}
			}
			return result;
		}

		/// <summary>
		/// Rebuilds the merged tree on every call and returns the first cost entry whose id
		/// attribute equals costname, using an exact case-sensitive comparison. GetAttribute
		/// returns an empty string for a missing attribute, so an empty costname matches an entry
		/// that has no id. The method returns null when nothing matches or the merge fails.
		/// </summary>
		public XmlElement GetFormula(string costname)
		{
			XmlElement costdoc = this.GetAllPrinterFormula();
			if (costdoc != null)
			{
				XmlNodeList costlist = costdoc.GetElementsByTagName(Resources.STR_XML_COST);
				for (int nIndex=0; nIndex < costlist.Count; nIndex++)
				{
					XmlElement node = (XmlElement)(costlist.Item(nIndex));
					if (node.GetAttribute(Resources.STR_XML_ID) == costname)
					{
						return node;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Reads the first toner-rate element of the default profile, takes its first child named
		/// childName, and splits that child's text on commas, dropping empty pieces. For example,
		/// "10,,20" gives [10, 20]. The result is null when the profile, the element or its text is
		/// missing, and a piece that is not an integer makes int.Parse throw.
		/// </summary>
		public List<int> GetTonerRate(string childName)
		{
			List<int> result = null;
			XmlElement xdcp = this.GetCostProfile();
			if (xdcp != null)
			{
				XmlNodeList tonerrateset = xdcp.GetElementsByTagName(Resources.STR_XML_TONERRATE);
				if (tonerrateset.Count != 0)
				{
					XmlElement tonerrate = (XmlElement)(tonerrateset.Item(0));
					XmlNodeList child = tonerrate.GetElementsByTagName(childName);
					if (child.Count != 0)
					{
						XmlElement rate = (XmlElement)(child.Item(0));
						if (rate.InnerText != null && rate.InnerText != string.Empty)
						{
							result = new List<int>();
							// Text made only of commas produces an empty list, not null.
							string[] rates = rate.InnerText.Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries);
							for (int nIndex = 0; nIndex < rates.Length; nIndex++)
							{
								result.Add(int.Parse(rates[nIndex]));
							}
							return result;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Truncates toward zero at iDigits decimals by flooring positive values and ceiling-ing
		/// others. With 2 digits, 1.239 becomes 123.9, then 123, then 1.23, and -1.239 becomes
		/// -1.23. A negative digit count works on tens: 1234 with -2 gives 12.34, then 12, then
		/// 1200.
		/// </summary>
		public double ToRoundDown(double dValue, int iDigits)
		{
			double iCoeff = Math.Pow(10, iDigits);			
			if (dValue>0)
				return (Math.Floor(dValue*iCoeff))/iCoeff;
			else
				return (Math.Ceiling(dValue*iCoeff))/iCoeff;					
		}

		/// <summary>
		/// Returns the integer text of the first cost-decimal element of the default profile. The
		/// result is 0 when the profile or the element is missing, and int.Parse throws on text
		/// that is not an integer.
		/// </summary>
		public int GetCostDecimal()
		{
			int digits = 0;
			XmlElement xdcp = this.GetCostProfile();

			if (xdcp != null)
			{
				XmlNodeList costdecimalset = xdcp.GetElementsByTagName(Resources.STR_XML_COSTDECIMAL);
				if ((costdecimalset != null) && (costdecimalset.Count != 0))
				{
					digits = int.Parse(costdecimalset.Item(0).InnerText);
				}
			}
			return digits;
		}

		/// <summary>
		/// Appends one element per toner rate to cost, each holding value × rate ÷ limit, named
		/// from the color type, a toner part, a level part and the rate index. For example, value
		/// 50, limit 10000 and rates [5, 20] give 0.025 at index 0 and 0.1 at index 1.
		/// </summary>
		public void CreateTonerUnitCostNode(XmlDocument xdjaresult, XmlElement spec, XmlElement cost, string colorType,int printerID)
		{
			double tonervalue = 0;
			// A missing or empty value element leaves the value at 0, so nodes are still written,
			// holding 0, whenever a limit exists.
			XmlNodeList tonervalueset = spec.GetElementsByTagName(colorType + Resources.STR_XML_TONER2 + Resources.STR_XML_VALUE);			
			if (tonervalueset.Count != 0)
			{ 
				XmlElement tonervalueele  = (XmlElement)tonervalueset.Item(0);				
				if (tonervalueele.InnerText != null && tonervalueele.InnerText != string.Empty)
				{
					tonervalue = XmlUtility.GetInstance().ParseStringToDouble(tonervalueele.InnerText);					
				}
			}
			double tonerlimit = 0;
			// The limit is taken from the spec when its element exists, even if the text is empty
			// (the limit then stays 0). Only when the element is absent and a printer id is given
			// is the printer asked for its maximum.
			XmlNodeList tonerlimitset = spec.GetElementsByTagName(colorType + Resources.STR_XML_TONER2 + Resources.STR_XML_LIMIT);
			if (tonerlimitset.Count != 0)
			{ 
				XmlElement tonerlimitele  = (XmlElement)tonerlimitset.Item(0);				
				if (tonerlimitele.InnerText != null && tonerlimitele.InnerText != string.Empty)
				{
					tonerlimit = XmlUtility.GetInstance().ParseStringToDouble(tonerlimitele.InnerText);
				}
			}
			else if (printerID != 0)
			{
				TargetPrinter xprinter = new TargetPrinter(printerID);
				if (xprinter!=null)
				{
					int tonerMax = xprinter.GetTonerMax(colorType);
					tonerlimit = tonerMax;
					// The printer's toner maximum is cached under the color-specific key on every
					// such call, including when it is 0.
					DatabaseAccessor.GetInstance().SetStringData(JobAccount.Properties.Resources.STR_XML_PRINTERSETTING,printerID.ToString(CultureInfo.InvariantCulture),colorType + Resources.STR_XML_TONERLIMIT, XmlUtility.GetInstance().ParseDoubleToString(tonerMax));
				}
			}			
			// A zero limit adds no nodes, which also avoids dividing by zero.
			if (tonerlimit != 0)
			{
				// The rates come from the rate child of the default profile. A null list, from a
				// missing profile or element, adds nothing.
				List<int> tonerrate = this.GetTonerRate(Resources.STR_XML_RATE);
				if (tonerrate != null)
				{
					for (int nIndex=0; nIndex < tonerrate.Count; nIndex ++)
					{
						double result = tonervalue * tonerrate[nIndex] / tonerlimit;
						XmlElement tonervalueresult = xdjaresult.CreateElement(colorType + Resources.STR_XML_TONER2 + Resources.STR_XML_LEVEL2 + nIndex.ToString());
						tonervalueresult.InnerText = XmlUtility.GetInstance().ParseDoubleToString(result);						
						cost.AppendChild(tonervalueresult);
					}
				}
			}
		}

		/// <summary>
		/// Appends one element holding the drum value divided by the drum limit. Unlike toner, the
		/// limit never comes from the spec: the cached printer setting is used first, then the
		/// printer's drum maximum. For example, value 300 and limit 60000 give 0.005.
		/// </summary>
		public void CreateDrumUnitCostNode(XmlDocument xdjaresult, XmlElement spec, XmlElement cost, string colorType, int printerID)
		{
			double drumvalue = 0;
			XmlNodeList drumvalueset = spec.GetElementsByTagName(colorType + Resources.STR_XML_DRUM2 + Resources.STR_XML_VALUE);			
			if (drumvalueset.Count != 0)
			{ 
				XmlElement drumvalueele  = (XmlElement)drumvalueset.Item(0);				
				if (drumvalueele.InnerText != null && drumvalueele.InnerText != string.Empty)
				{
					drumvalue = XmlUtility.GetInstance().ParseStringToDouble(drumvalueele.InnerText);
				}
			}
			// With printer id 0 the limit stays 0, so no drum node is added.
			int drumlimit = 0;
			if (printerID != 0)			
			{
				TargetPrinter xprinter = new TargetPrinter(printerID);
				if (xprinter!=null)
				{
                    string temp = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_PRINTERSETTING, printerID.ToString(CultureInfo.InvariantCulture), colorType+Resources.STR_XML_DRUMLIMIT);
                    if (temp != null && temp != string.Empty)
					{
						// A cached value that is not an integer makes int.Parse throw.
						drumlimit = int.Parse(temp);
					}
					else
                    {
                        // GetDrumMax takes no color argument, so every color key is filled from
                        // the same printer value. A zero maximum is not cached and is asked for
                        // again on the next call.
                        drumlimit = xprinter.GetDrumMax();
                        if (drumlimit != 0)
                        {
                            DatabaseAccessor.GetInstance().SetStringData(Resources.STR_XML_PRINTERSETTING, printerID.ToString(CultureInfo.InvariantCulture), colorType + Resources.STR_XML_DRUMLIMIT, drumlimit.ToString());
                        }
                    }
				}
			}
			if (drumlimit != 0)
			{
				// Dividing a double by an int gives a floating-point result, so there is no
				// integer truncation.
				double result = drumvalue / drumlimit;
				XmlElement drumvalueresult = xdjaresult.CreateElement(colorType + Resources.STR_XML_DRUM2 + Resources.STR_XML_LEVEL2);
				drumvalueresult.InnerText = XmlUtility.GetInstance().ParseDoubleToString(result);;
				cost.AppendChild(drumvalueresult);
			}
		}

		/// <summary>
		/// Works like the drum step but is keyed by item, and the output element is named by item
		/// itself. For example, a belt value of 120 with a limit of 100000 gives 0.0012.
		/// </summary>
		public void CreateMaintenanceUnitCostNode(XmlDocument xdjaresult, XmlElement spec, XmlElement cost, string item, int printerID)
		{
			double maintenancevalue = 0;
			XmlNodeList maintenancevalueset = spec.GetElementsByTagName(item + Resources.STR_XML_VALUE);
            if (maintenancevalueset.Count != 0)
			{ 
				XmlElement maintenancevalueele  = (XmlElement)maintenancevalueset.Item(0);				
				if (maintenancevalueele.InnerText != null && maintenancevalueele.InnerText != string.Empty)
				{
					maintenancevalue = XmlUtility.GetInstance().ParseStringToDouble(maintenancevalueele.InnerText);
				}
			}
			int maintenancelimit = 0;
            if (printerID != 0)
			{
				TargetPrinter xprinter = new TargetPrinter(printerID);
				if (xprinter!=null)
				{
					string temp = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_PRINTERSETTING, printerID.ToString(CultureInfo.InvariantCulture), item+Resources.STR_XML_LIMIT);
					if (temp != null && temp != string.Empty)
					{
						maintenancelimit = int.Parse(temp);
					}
					else
                    {
                        maintenancelimit = xprinter.GetMaintenanceMax(item);
                        if (maintenancelimit != 0)
                        {
                            DatabaseAccessor.GetInstance().SetStringData(Resources.STR_XML_PRINTERSETTING, printerID.ToString(CultureInfo.InvariantCulture), item + Resources.STR_XML_LIMIT, maintenancelimit.ToString());
                        }
                    }
				}
			}
			if (maintenancelimit != 0)
			{
				double result =  maintenancevalue / maintenancelimit;
				XmlElement maintenancevalueresult = xdjaresult.CreateElement(item);
				maintenancevalueresult.InnerText = XmlUtility.GetInstance().ParseDoubleToString(result);
				cost.AppendChild(maintenancevalueresult);
			}			
		}
		/// <summary>
		/// Builds a new formula with one cost entry, which gets an id attribute only when costname
		/// is non-empty. The entry holds toner and drum unit costs for four color types, plus belt
		/// and fuser costs. When a printer id is given and any needed limit is missing, the
		/// printer's supply data is refreshed first.
		/// </summary>
		public XmlElement CreateFormula(string costname, int printerID, XmlElement spec)
		{			
			XmlDocument xdjaresult = new XmlDocument();			
			XmlElement result = xdjaresult.CreateElement(Resources.STR_XML_FORMULA);
			XmlElement cost = xdjaresult.CreateElement(Resources.STR_XML_COST);
            if (costname != null && costname != string.Empty) { cost.SetAttribute(Resources.STR_XML_ID, costname); }	
			// get supply data from printer			
			if (printerID != 0)
			{
                // Becomes true if the spec lacks any of the four toner-limit elements, or if any
                // of the six cached drum, belt or fuser limits is null or empty.
                bool supplyflag = false;

				XmlNodeList colortonerlimitcostset = spec.GetElementsByTagName(Resources.STR_XML_COLOR2 + Resources.STR_XML_TONER2 + Resources.STR_XML_LIMIT); 
				XmlNodeList monotonerlimitcostset = spec.GetElementsByTagName(Resources.STR_XML_MONO2 + Resources.STR_XML_TONER2 + Resources.STR_XML_LIMIT);
				XmlNodeList whitetonerlimitcostset = spec.GetElementsByTagName(Resources.STR_XML_WHITE2 + Resources.STR_XML_TONER2 + Resources.STR_XML_LIMIT);
				XmlNodeList cleartonerlimitcostset = spec.GetElementsByTagName(Resources.STR_XML_CLEAR2 + Resources.STR_XML_TONER2 + Resources.STR_XML_LIMIT);
				if (colortonerlimitcostset.Count == 0 || monotonerlimitcostset.Count == 0 || whitetonerlimitcostset.Count == 0 || cleartonerlimitcostset.Count == 0)
				{
					supplyflag = true;
				}
				string colordrumlimitcost = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_PRINTERSETTING, printerID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_COLOR2 + Resources.STR_XML_DRUMLIMIT); 
				string monodrumlimitcost = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_PRINTERSETTING, printerID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_MONO2 + Resources.STR_XML_DRUMLIMIT);
				string whitedrumlimitcost = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_PRINTERSETTING, printerID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_WHITE2 + Resources.STR_XML_DRUMLIMIT);
				string cleardrumlimitcost = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_PRINTERSETTING, printerID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_CLEAR2 + Resources.STR_XML_DRUMLIMIT);
				if (colordrumlimitcost == null || colordrumlimitcost == string.Empty || monodrumlimitcost == null || monodrumlimitcost == string.Empty || whitedrumlimitcost == null || whitedrumlimitcost == string.Empty || cleardrumlimitcost == null || cleardrumlimitcost == string.Empty)
				{
					supplyflag = true;
				}
				string beltlimitcost = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_PRINTERSETTING, printerID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_BELT2 + Resources.STR_XML_LIMIT);
				string fuserlimitcost = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_PRINTERSETTING, printerID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_FUSER2 + Resources.STR_XML_LIMIT);
				if (beltlimitcost == null || beltlimitcost == string.Empty || fuserlimitcost == null || fuserlimitcost == string.Empty)
				{
					supplyflag = true;
				}
                if (supplyflag)
                {
                    try
                    {
                        // The refresh runs before the unit-cost steps below, which read the
                        // printer's maxima and the cached limits.
                        PrinterFactory.GetInstance().GetComponent().GetPrinter(printerID).Refresh("Supply");
                    }
                    catch
                    {
                        // If the refresh throws, the root is returned without its cost entry, so
                        // the caller gets an empty formula.
                        return result;
                    }
                }
			}
			// The call order fixes the child order inside cost: toners, then drums, then belt and
			// fuser. Any step whose limit is 0 adds nothing.
			this.CreateTonerUnitCostNode(xdjaresult, spec, cost, Resources.STR_XML_COLOR2, printerID);						
			this.CreateTonerUnitCostNode(xdjaresult, spec, cost, Resources.STR_XML_MONO2, printerID);
			this.CreateTonerUnitCostNode(xdjaresult, spec, cost, Resources.STR_XML_WHITE2, printerID);
			this.CreateTonerUnitCostNode(xdjaresult, spec, cost, Resources.STR_XML_CLEAR2, printerID);
										
			this.CreateDrumUnitCostNode(xdjaresult, spec, cost, Resources.STR_XML_COLOR2, printerID);
			this.CreateDrumUnitCostNode(xdjaresult, spec, cost, Resources.STR_XML_MONO2, printerID);						
			this.CreateDrumUnitCostNode(xdjaresult, spec, cost, Resources.STR_XML_WHITE2, printerID);
			this.CreateDrumUnitCostNode(xdjaresult, spec, cost, Resources.STR_XML_CLEAR2, printerID);
						
			this.CreateMaintenanceUnitCostNode(xdjaresult, spec, cost, Resources.STR_XML_BELT2, printerID);
			this.CreateMaintenanceUnitCostNode(xdjaresult, spec, cost, Resources.STR_XML_FUSER2, printerID);			
			
			// With printer id 0 there is no refresh and no drum or maintenance limit, so only
			// toner nodes backed by limits in the spec appear.
			result.AppendChild(cost);
			return result;
		}
       
		/// <summary>
		/// A display variant of the toner step that writes a single element holding value ÷ (limit
		/// × 100). For example, value 50 and limit 10000 give 0.00005. The spec is read through
		/// colorTypeFormula, while colorType is used only for the printer query and the cache key.
		/// </summary>
		public void CreateTonerUnitCostNodeForDisplayRealValue(XmlDocument  xdjaresult, XmlElement spec, XmlElement cost, string colorType,string colorTypeFormula, int printerID)
		{
			double tonervalue = 0;
			// The value element name is colorTypeFormula followed by the literal "TONERVALUE", not
			// the resource-built name used in CreateTonerUnitCostNode.
			XmlNodeList tonervalueset = spec.GetElementsByTagName(colorTypeFormula + "TONERVALUE");			
			if (tonervalueset.Count != 0)
			{ 
				XmlElement tonervalueele  = (XmlElement)tonervalueset.Item(0);				
				if (tonervalueele.InnerText != null && tonervalueele.InnerText != string.Empty)
				{
					tonervalue = XmlUtility.GetInstance().ParseStringToDouble(tonervalueele.InnerText);					
				}
			}
			double tonerlimit = 0;
			// As in CreateTonerUnitCostNode, the printer is asked only when this element is
			// absent. An element with empty text leaves the limit at 0, and no node is written.
			XmlNodeList tonerlimitset = spec.GetElementsByTagName(colorTypeFormula+ Resources.STR_XML_TONER+ Resources.STR_XML_LIMIT);
			if (tonerlimitset.Count != 0)
			{ 
				XmlElement tonerlimitele  = (XmlElement)tonerlimitset.Item(0);				
				if (tonerlimitele.InnerText != null && tonerlimitele.InnerText != string.Empty)
				{
					tonerlimit = XmlUtility.GetInstance().ParseStringToDouble(tonerlimitele.InnerText);
				}
			}
			else if (printerID != 0)
			{
				TargetPrinter xprinter = new TargetPrinter(printerID);
				if (xprinter!=null)
				{
					int tonerMax = xprinter.GetTonerMax(colorType);
					tonerlimit = tonerMax;
					DatabaseAccessor.GetInstance().SetStringData(JobAccount.Properties.Resources.STR_XML_PRINTERSETTING,printerID.ToString(CultureInfo.InvariantCulture),colorType + Resources.STR_XML_TONERLIMIT, XmlUtility.GetInstance().ParseDoubleToString(tonerMax));
				}
			}			
			if (tonerlimit != 0)
			{
			    double	result = tonervalue / (tonerlimit * 100);
				XmlElement tonervalueresult = xdjaresult.CreateElement(Resources.STR_XML_TONER + colorTypeFormula );
				tonervalueresult.InnerText = XmlUtility.GetInstance().ParseDoubleToString(result);
				cost.AppendChild(tonervalueresult);
			}
		}
        /// <summary>
        /// Builds a formula with only the four display toner entries. There is no supply refresh,
        /// and no drum or maintenance nodes are added.
        /// </summary>
        public XmlElement CreateFormulaForDisplayRealValue(string costname, int printerID, XmlElement spec)
		{			
            XmlDocument xdjaresult = new XmlDocument();
			XmlElement result = xdjaresult.CreateElement(Resources.STR_XML_FORMULA);
			XmlElement cost = xdjaresult.CreateElement(Resources.STR_XML_COST);
            if (costname != null && costname != string.Empty) { cost.SetAttribute(Resources.STR_XML_ID, costname); }
            
            this.CreateTonerUnitCostNodeForDisplayRealValue(xdjaresult, spec, cost, Resources.STR_XML_COLOR2,Resources.STR_XML_COLOR, printerID);
            this.CreateTonerUnitCostNodeForDisplayRealValue(xdjaresult, spec, cost, Resources.STR_XML_MONO2, Resources.STR_XML_MONO, printerID);
            this.CreateTonerUnitCostNodeForDisplayRealValue(xdjaresult, spec, cost, Resources.STR_XML_WHITE2, Resources.STR_XML_WHITE, printerID);
            this.CreateTonerUnitCostNodeForDisplayRealValue(xdjaresult, spec, cost, Resources.STR_XML_CLEAR2, Resources.STR_XML_CLEAR, printerID);
            
			result.AppendChild(cost);
			return result;
		}
		//
		// CustomCostProfile.xml
		//
		public void AddFormula(XmlElement formula)
		{			
			// load from custom.xml if the path is valid
			string gaiaPath;
			try
			{
				// If the base path cannot be read, the method returns without writing anything.
				gaiaPath = SettingFactory.GetInstance().GetComponent().GetSystemSetting(JobAccount.Properties.Resources.STR_GAIAABSPATH);
			}
			catch
			{
				return;
			}
			if (gaiaPath == null)
			{
				return;
			}
			string filePath = Path.Combine(gaiaPath, JobAccount.Properties.Resources.STR_CUSTOMCOSTPROFILEPATH);
			if (filePath != null)
			{
				XmlDocument xdocorginalcustom = new XmlDocument();
				xdocorginalcustom.XmlResolver = null;
				try
				{
					// A missing custom file is not fatal. Writing then starts from an empty list.
					// An existing file that cannot be read is left untouched and nothing is saved.
					xdocorginalcustom.Load(filePath);
				}
				catch(Exception)
				{
					if (System.IO.File.Exists(filePath))
					{
						return;
					}
				}
				// The whole custom file is rebuilt: existing entries are copied first and accepted
				// new entries are appended after them.
				XmlDocument xdoccustomcost = new XmlDocument();
				XmlElement result = xdoccustomcost.CreateElement(Resources.STR_XML_FORMULA);
				// create new custom cost profile
				if (xdocorginalcustom.DocumentElement != null)
				{
					XmlNodeList formulaset = xdocorginalcustom.DocumentElement.GetElementsByTagName(Resources.STR_XML_COST);
					for (int nIndex = 0; nIndex < formulaset.Count; nIndex++)
					{
						XmlElement aformula = (XmlElement)(formulaset.Item(nIndex));
						result.AppendChild(xdoccustomcost.ImportNode(aformula, true));
					}
				}
				// A null formula returns here, before saving, so the file on disk stays as it was.
				if (formula == null)
				{
					return;
				}

				XmlNodeList newformulaset = formula.GetElementsByTagName(Resources.STR_XML_COST);
				for (int nnewIndex = 0; nnewIndex < newformulaset.Count; nnewIndex++)
				{
					XmlElement newformula = (XmlElement)(newformulaset.Item(nnewIndex));
					string newformulaname = newformula.GetAttribute(Resources.STR_XML_ID);
					// An entry is added only if it has a non-empty id that GetFormula cannot find
					// in the files as they are on disk now. Since nothing is saved until the loop
					// ends, two entries with the same new id in one call are both added.
					if (newformulaname != null && newformulaname != string.Empty && this.GetFormula(newformulaname) == null)
					{
						result.AppendChild(xdoccustomcost.ImportNode(newformula, true));
					}
				}
				// The root is attached after the loop, so the saved document has exactly one root.
				xdoccustomcost.AppendChild(result);
				if (System.IO.File.Exists(filePath))
				{
					// The read-only flag is cleared so Save can overwrite the file, and it is not
					// set again afterwards.
					FileAttributes attributes = System.IO.File.GetAttributes(filePath);
					if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
					{	
						System.IO.File.SetAttributes(filePath, attributes & ~FileAttributes.ReadOnly);;
					}
				}
				// Save creates the file when it is missing. Exceptions from Save are not caught
				// here and reach the caller.
				xdoccustomcost.Save(filePath);
			}
		}


		// xsl call this function when user click update button
		//
		public void UpdateFormula(XmlElement formula)
		{
			// Every incoming id is deleted first, so AddFormula's GetFormula check lets the
			// replacements through. A default id makes DeleteFormula throw before anything is
			// added, and each deletion rewrites the custom file once.
			XmlNodeList newformulaset = formula.GetElementsByTagName(Resources.STR_XML_COST);
			for (int nnewIndex = 0; nnewIndex < newformulaset.Count; nnewIndex++)
			{
				XmlElement newformula = (XmlElement)(newformulaset.Item(nnewIndex));
				this.DeleteFormula(newformula.GetAttribute(Resources.STR_XML_ID));
			}
			this.AddFormula(formula);						
		}

		//
		// Determin if the formula is default or not
		//
		public bool IsDefaultCostName(string costname)
		{
			// Unlike the other readers, this method throws GaiaException when the default profile
			// cannot be loaded, instead of returning false.
			XmlElement defaults = this.GetCostProfile();
			
			if (defaults != null)
			{
				// Find all costs in default
				XmlNodeList defaultcostset = defaults.GetElementsByTagName(Resources.STR_XML_COST);
				for (int nIndex = 0; nIndex < defaultcostset.Count; nIndex ++)
				{
					XmlElement defaultcost = (XmlElement)(defaultcostset.Item(nIndex));
					// The comparison is exact. An empty costname matches a default entry that has
					// no id attribute.
					if (defaultcost.GetAttribute(Resources.STR_XML_ID) == costname)
					{
						return true;
					}
				}
			}
			else
			{
                throw new GaiaException(
                    "JobAcccount CostProfile not exist",
                    GaiaError.UnknownError,
                    GaiaLevel.Error);
			}
 			return false;
		}

		//
		// Delete a cost formula in custom formula files
		//
		public void DeleteFormula(string costname)
		{
			// A null or empty name returns without touching any file.
			if (costname == null || costname == string.Empty)
			{
				return;
			}
			XmlDocument orgicustom = new XmlDocument();
			orgicustom.XmlResolver = null;

			// Prevent default cost profile be deleted
			if (this.IsDefaultCostName(costname))
			{
                throw new GaiaException(
                    "JobAcccount DeleteFormula Failed",
                    GaiaError.UnknownError,
                    GaiaLevel.Error);							
			}

            string gaiaPath;
			try
			{
				gaiaPath = SettingFactory.GetInstance().GetComponent().GetSystemSetting(JobAccount.Properties.Resources.STR_GAIAABSPATH);
			}
			catch
			{
				return;
			}
			if (gaiaPath == null)
			{
				return;
			}
			string filePath = Path.Combine(gaiaPath, JobAccount.Properties.Resources.STR_CUSTOMCOSTPROFILEPATH);
			if (filePath != null)
			{
				XmlDocument xdoccustomcost = new XmlDocument();
				XmlElement result = xdoccustomcost.CreateElement(Resources.STR_XML_FORMULA);
				// An unreadable or missing custom file makes the method return quietly without
				// changes.
				try
				{
					orgicustom.Load(filePath);
				}
				catch(Exception)
				{
					return;
				}
				// Find all customs
				if (orgicustom.DocumentElement != null)
				{
					XmlNodeList customcostset = orgicustom.DocumentElement.GetElementsByTagName(Resources.STR_XML_COST);
					for (int nIndex = 0; nIndex < customcostset.Count; nIndex ++)
					{
						XmlElement customcost = (XmlElement)(customcostset.Item(nIndex));
						// Every entry carrying this id is dropped, so duplicates are all removed
						// together.
						if (customcost.GetAttribute(Resources.STR_XML_ID) != costname)
						{
							result.AppendChild(xdoccustomcost.ImportNode(customcost, true));
						}
					}
				}
				xdoccustomcost.AppendChild(result);				
				// This point is reached only after a successful load, so the file exists when its
				// attributes are read.
				FileAttributes attributes = System.IO.File.GetAttributes(filePath);
				if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
				{	
					System.IO.File.SetAttributes(filePath, attributes & ~FileAttributes.ReadOnly);;
				}
				xdoccustomcost.Save(filePath);
			}
		}

		/// <summary>
		/// Looks up the cost name saved for printer pid and returns a new formula root holding a
		/// copy of the first matching entry. The result is null if the setting lookup throws or
		/// returns null, if the name is null, or if no entry matches.
		/// </summary>
		public XmlElement GetPrinterFormula(int pid)
		{			
			SettingInfo sinfo;
            try
			{
				sinfo = SettingFactory.GetInstance().GetComponent().GetNormalSetting(JobAccount.Properties.Resources.STR_XML_PRINTERSETTING,pid.ToString(CultureInfo.InvariantCulture));
			}
			catch
			{
				return null;
			}
			if (sinfo == null)
			{
				return null;
			}
            string formulaname = sinfo.Info[Resources.STR_XML_COSTNAME];
			if (formulaname != null)
			{
				XmlElement costdoc = this.GetAllPrinterFormula();
				if (costdoc != null)
				{
					// This scans only direct children of the merged root, unlike the descendant
					// search in GetFormula. Every child there is an imported cost element, so the
					// cast holds.
					for (int nIndex=0; nIndex < costdoc.ChildNodes.Count; nIndex++)
					{
						XmlElement costdocchild = (XmlElement)(costdoc.ChildNodes.Item(nIndex));						
						if (costdocchild.GetAttribute(Resources.STR_XML_ID) == formulaname)
						{
							XmlDocument doctemp = new XmlDocument();
							XmlElement result = doctemp.CreateElement(Resources.STR_XML_FORMULA);
							result.AppendChild(doctemp.ImportNode(costdocchild, true));
							return result;
						}
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// The name is stored only if GetFormula resolves it; an unknown name is ignored without
		/// error. A null name never matches, because GetAttribute never returns null.
		/// </summary>
		public void SetPrinterFormula(int pid, string costname)
		{			
			if (this.GetFormula(costname) != null)
			{
				DatabaseAccessor.GetInstance().SetStringData(Resources.STR_XML_PRINTERSETTING, pid.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_COSTNAME, costname);
			}
		}
		#region  ACRS
		/// <summary>
		/// Divides toner usage by page count and returns the index of the first level whose
		/// threshold × 100 is at least that usage; usage beyond every threshold gives the last
		/// index. For example, levels [1, 5, 10] give thresholds 100, 500 and 1000, so usage 3000
		/// over 10 pages (300) returns 1.
		/// </summary>
		public int GetUsageTonerLevel(double tonerUsage, int pages)
		{
			double usage;
            const int DecimalDigits = 2;
			if (pages==0)
				usage=0;
			else
				usage = tonerUsage / pages;
			List <int>TonerLevelSet= this.GetTonerRate(Resources.STR_XML_LEVEL2);        
            // A missing level list returns 0. An empty list skips the loop and returns Count - 1,
            // which is -1.
            if (TonerLevelSet == null) return 0;

			for (int i= 0; i  < TonerLevelSet.Count; i++)
			{		
                if (usage <= (TonerLevelSet[i] * Math.Pow(10, DecimalDigits)))
                {
                    return i;
                }
			}
            return TonerLevelSet.Count - 1;
		}

		#endregion		

		/// <summary>
		/// Returns the integer stored in the child of the first equivalent element whose tag equals
		/// papersize. For example, if that child holds 2, the method returns 2. The result is 1 for
		/// an empty size, a missing profile, element or text, while text that is not an integer
		/// makes int.Parse throw.
		/// </summary>
		public int GetEquivalent(string papersize)
		{
			if (papersize == null || papersize == string.Empty)
			{
				return 1;
			}
			XmlElement xdcp = this.GetCostProfile();
			if (xdcp != null)
			{
				XmlNodeList equivalentset = xdcp.GetElementsByTagName(Resources.STR_XML_EQUIVALENT);
				if (equivalentset.Count != 0)
				{
					XmlElement equivalent = (XmlElement)equivalentset.Item(0);
					XmlNodeList papersizeset = equivalent.GetElementsByTagName(papersize);
					if (papersizeset.Count != 0)
					{
						XmlElement papersizeelement = (XmlElement)papersizeset.Item(0);
						if (papersizeelement.InnerText != null && papersizeelement.InnerText != string.Empty)
						{
							return int.Parse(papersizeelement.InnerText);
						}
					}
				}
			}
			return 1;
		}

        /// <summary>
        /// Null or empty input gives 0. Any other text goes to int.Parse, which throws for text
        /// that is not an integer or is out of range.
        /// </summary>
        public int ParseStringToInt(string st)
        {
            if (st != null && st != string.Empty)
            {
                return int.Parse(st);
            }
            return 0;
        }

		#endregion
	}
}
