using System;
using System.Collections.Generic;
using System.Text;
using System.Security;
using System.IO;

using Ralmevex.Valronia.Biz.User;
using Ralmevex.Valronia.Biz.Setting;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.AccessControl.Properties;
using Ralmevex.Valronia.Biz.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Setting;


namespace Ralmevex.Valronia.Biz.AccessControl
{
	/// <summary>
	/// CardTable class
	/// </summary>
	public class CardTable
	{
		#region Constructors

		/// <summary>
		/// CardTable constructor
		/// </summary>
		public CardTable()
		{
			updateCardIdFlag = false;
		}

		/// <summary>
		/// CardTable destructor
		/// </summary>
		~CardTable()
		{
		}

		#endregion


		#region Getter/Setter Method

		/// <summary>
		/// Getter Method for Name Field
		/// </summary>
		/// <returns>string name</returns>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		/// <summary>
		/// Getter Method for UserRecordList Field
		/// </summary>
		/// <returns>List userRecordList</returns>
		public List<UserRecord> UserRecordList
		{
			get
			{
				return userRecordList;
			}
		}

		/// <summary>
		/// Getter/Setter Method for UpdateDate Field
		/// </summary>
		/// <returns>DateTime updateDate</returns>
		public DateTime UpdateDate
		{
			get
			{
				return updateDate;
			}
			set
			{
				updateDate = value;
			}
		}

		/// <summary>
		/// Getter Method for OptionItem Field
		/// </summary>
		/// <returns>List optionItem</returns>
		public List<string> OptionItem
		{
			get
			{
				return optionItem;
			}
		}

		/// <summary>
		/// Getter Method for PrinterList Field
		/// </summary>
		/// <returns>List printerList</returns>
		public List<TargetPrinter> PrinterList
		{
			get
			{
				return printerList;
			}
		}

		/// <summary>
		/// Getter/Setter Method for Rawdata Field
		/// </summary>
		/// <returns>byte[] rawdata</returns>
		public byte[] Rawdata
		{
			get
			{
				return rawdata;
			}
			set
			{
				rawdata = value;
			}
		}

		/// <summary>
		/// Getter/Setter Method for Pjaedata Field
		/// </summary>
		/// <returns>byte[] pjaedata</returns>
		public byte[] Pjaedata
		{
			get
			{
				return pjaedata;
			}
			set
			{
				pjaedata = value;
			}
		}

		/// <summary>
		/// Getter Method for Result Field(KeyValuePair)
		/// </summary>
		/// <returns>Dictionary result</returns>
		public Dictionary<string, string> Result
		{
			get
			{
				return result;
			}
		}

		/// <summary>
		/// Getter Method for UpdateCardIdFlag Field
		/// </summary>
		/// <returns>bool updateCardIdFlag</returns>
		public bool UpdateCardIdFlag
		{
			get
			{
				return updateCardIdFlag;
			}
			set
			{
				updateCardIdFlag = value;
			}
		}
		#endregion


		#region Public Methods

		/// <summary>
		/// Get userrecordlist that card-id is overlap
		/// </summary>
		/// <returns>List latestList</returns>
		public List<UserRecord> GetRecordOverlapCardID()
		{
			if (UserRecordList.Count == 0)
			{
				return null;
			}

			List<UserRecord> overlapRecord = new List<UserRecord>();

			// Empty card IDs are skipped as a search start. Null ones are not, so two records with
			// null card IDs count as duplicates.
			for (int i = 0; i < UserRecordList.Count - 1; i++)
			{
				if (UserRecordList[i].Cardid == String.Empty)
				{
					continue;
				}

				int pos = -1;
				// When only the last record is left, it is compared directly instead of searched.
				if (i + 1 == UserRecordList.Count - 1)
				{
					if (UserRecordList[i + 1].Cardid == UserRecordList[i].Cardid)
					{
						pos = i + 1;
					}
				}
				else
				{
					try
					{
						// The search runs from i + 1 to the end of the list and returns the first
						// later record with the same card ID. Any exception from it skips only
						// this record.
						pos = UserRecordList.FindIndex(i + 1, (UserRecordList.Count - i - 1), (UserRecord r) => { return r.Cardid == UserRecordList[i].Cardid; });
					}
					catch
					{
						continue;
					}
				}

				if (pos != -1)
				{
					// The later record of each matching pair is added, never the first one. A card
					// ID that appears three times adds its 2nd and 3rd records, each once.
					overlapRecord.Add(UserRecordList[pos]);
				}
			}

			if (overlapRecord.Count != 0)
			{
				return overlapRecord;
			}

			// With no duplicates the method returns null rather than an empty list, as it also
			// does for an empty table.
			return null;
		}


		/// <summary>
		/// Get userrecordlist that card-id is blank
		/// </summary>
		/// <returns>List latestList</returns>
		public List<UserRecord> GetRecordBlankCardID()
		{
			List<UserRecord> blankRecord = new List<UserRecord>();

			foreach (UserRecord r in UserRecordList)
			{
				if ((r.Cardid == null) || (r.Cardid == String.Empty))
				{
					blankRecord.Add(r);
				}
			}

			if (blankRecord.Count != 0)
			{
				return blankRecord;
			}

			// With no blank records the method returns null rather than an empty list, so callers
			// test for null.
			return null;
		}


		/// <summary>
		/// Create binary data on specified path.
		/// </summary>
		/// <param name="path">Target file path.</param>
		/// <returns>byte[] rawData</returns>
		public byte[] CreateBinaryData(string path)
		{
			//Read byte array of file
			byte[] rawData = File.ReadAllBytes(path);
			byte[] data = null;

			//Before reading, you should cancel when you judge UTF-8 with BOM.
			int length = rawData.Length;
			// A file that already starts with the UTF-8 BOM (EF BB BF) is returned as an unchanged
			// copy. Other files get one BOM added: a 10-byte file becomes 13 bytes, and an empty
			// file becomes just the 3 BOM bytes.
			if (length >= 3 && rawData[0] == 0xef && rawData[1] == 0xbb && rawData[2] == 0xbf)
			{
				data = new byte[length];
				for (int i = 0; i < length; i++)
				{
					data[i] = rawData[i];
				}
				return data;
			}

			//Add BOM for UTF-8
			data = new byte[length + 3];
			data[0] = 0xef;
			data[1] = 0xbb;
			data[2] = 0xbf;
			for (int i = 0; i < length; i++)
			{
				data[3 + i] = rawData[i];
			}
			return data;
		}


		/// <summary>
		/// Save CSV file (the format Load reads), stamped with the current time
		/// </summary>
		/// <param name="path">Target file path.</param>
		public void Save(string path)
		{
			UpdateDate = DateTime.Now;
			using (StreamWriter file = new StreamWriter(path, false, new System.Text.UTF8Encoding(true)))
			{
				file.WriteLine(UpdateDate.ToString(Resources.STR_CARDTABLE_DATE_FORMAT, System.Globalization.DateTimeFormatInfo.InvariantInfo));
				file.WriteLine();
				file.WriteLine("Name, IDm, Pin");
				foreach (UserRecord ur in UserRecordList)
				{
					file.WriteLine(Resources.STR_DOUBLEQUOTATION + ur.Name + Resources.STR_DOUBLEQUOTATION + "," +
						Resources.STR_DOUBLEQUOTATION + ur.Cardid + Resources.STR_DOUBLEQUOTATION + "," +
						Resources.STR_DOUBLEQUOTATION + ur.Pin + Resources.STR_DOUBLEQUOTATION);
				}
			}
		}


		/// <summary>
		/// Load CSV file and initialize Member
		/// </summary>
		/// <param name="path">Target file path.</param>
		public void Load(string path)
		{
			StreamReader file;

			try
			{
				// The reader drops a leading BOM, so the date header parses whether or not the
				// file has one.
				file = new StreamReader(path, new System.Text.UTF8Encoding(true), true);
			}
			catch
			{
				//File Open Failed
				return;
			}

			string str = null;

			try
			{
				str = file.ReadLine(); //Read update date information from a header (Ex "02/02/2011 13:00:00")
			}
			catch
			{
				//Close as sudden ending
				file.Close();
				return;
			}

			// This is outside any try block. A first line that does not match
			// STR_CARDTABLE_DATE_FORMAT, or an empty file, throws to the caller.
			UpdateDate = System.DateTime.ParseExact(str, Resources.STR_CARDTABLE_DATE_FORMAT, System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.None);

			try
			{
				str = file.ReadLine(); //Read space from a header (Ex "")
			}
			catch
			{
				//Close as sudden ending
				file.Close();
				return;
			}

			try
			{
				str = file.ReadLine(); //Read header (Ex "Name, IDm, Pin")
			}
			catch
			{
				//Close as sudden ending
				file.Close();
				return;
			}

			try
			{
				// Any exception in a data line is swallowed by the outer catch and ends reading.
				// Records and database updates made from earlier lines stay in place.
				while ((str = file.ReadLine()) != null)
				{
					//Detach per comma (Ex "Name,11 22 33 44 55 66 77 88,test01")
					string[] strArray = str.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

					if (strArray != null && strArray.Length >= 3)
					{
						UserRecord ur = new UserRecord();
						//Remove double quart sign
						ur.Name = strArray[0].Substring(strArray[0].IndexOf(Resources.STR_DOUBLEQUOTATION) + 1, strArray[0].Length - 2);
						ur.Cardid = strArray[1].Substring(strArray[1].IndexOf(Resources.STR_DOUBLEQUOTATION) + 1, strArray[1].Length - 2);
						ur.Pin = strArray[2].Substring(strArray[2].IndexOf(Resources.STR_DOUBLEQUOTATION) + 1, strArray[2].Length - 2);
						userRecordList.Add(ur);

						//If recordtable is defined user, should update cardid of database
						IUser user = null;
						List<IUser> userList = UserFactory.GetInstance().GetComponent().GetUserNoReserved();
						if (userList != null)
						{
							string userPin = null;
							foreach (IUser target in userList)
							{
								// The record is matched to a stored user by the PIN kept under
								// STR_XML_PIN2. The first user with a non-empty, equal PIN wins,
								// and the user list is fetched again for every line.
								userPin = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, target.GetUserID().ToString(), Resources.STR_XML_PIN2);
								if (userPin != null && userPin != String.Empty)
								{
									if (userPin == ur.Pin)
									{
										user = target;
										break;
									}
								}
							}

							if (user != null)
							{
								string cardid = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, user.GetUserID().ToString(), Resources.STR_XML_CARDID);
								// The card ID is written, and the flag set, only when the stored
								// value is missing or differs. A file that matches the database
								// leaves UpdateCardIdFlag false.
								if ((cardid == null) || (cardid != ur.Cardid))
								{
									updateCardIdFlag = true;
									DatabaseAccessor.GetInstance().SetStringData(Resources.STR_XML_USERSETTING, user.GetUserID().ToString(), Resources.STR_XML_CARDID, ur.Cardid);
								}
							}
						}
					}
				}
			}

			catch
			{
			}
			finally
			{
				file.Close();
			}

			//store new file name
			Name = path;
		}


		/// <summary>
		/// Transmit CardTable.dat / PJAEIC.bin file data.
		/// </summary>
		public void transmit()
		{
			// The data is built only while null. Bytes set earlier through Rawdata or Pjaedata are
			// sent as they are.
			if (Rawdata == null)
			{
				//Input information of definition table defined in user management.
				if (name == null || name == String.Empty)
				{
					// Returning here, or in the steps below, records no result for any printer.
					return;
				}

				//Create data sent from argument of path.
				Rawdata = CreateBinaryData(name);
			}

			if (Pjaedata == null)
			{
				//Create pjaedata .
				string installFolder;
				try
				{
					installFolder = SettingFactory.GetInstance().GetComponent().GetSystemSetting(Resources.STR_GAIAABSPATH);
				}
				catch
				{
					return;
				}
				if (installFolder == null)
				{
					return;
				}
				string path = Path.Combine(installFolder, Resources.STR_PJAEIC);
				if (path == null || path == String.Empty)
				{
					return;
				}

				Pjaedata = CreateBinaryData(path);
			}

			foreach (TargetPrinter tPrinter in printerList)
			{
				switch (tPrinter.IsSupportedCardTable())
				{
					// Only -1, -2 and 0 reject the printer. Any other value goes on to transfer.
					case -1:
						//The printer's JVM is disabled. Reject transmiting file.
						Result.Add(tPrinter.PrinterID.ToString(), Resources.STR_XML_DISABLE_JVM);
						continue;
					case -2:
						//The printer's HDD is disabled. Reject transmiting file.
						Result.Add(tPrinter.PrinterID.ToString(), Resources.STR_XML_DISABLE_HDD);
						continue;
					case 0:
						//The printer does not match the condition. Reject transmiting file.
						Result.Add(tPrinter.PrinterID.ToString(), Resources.STR_XML_FAILED);
						continue;
					default:
						break;
				}

				//Connect to printer for accessing CardTable.dat file.
				string retInfo;
				// This default limit is used when the directory listing has no spec entry. The
				// printer's spec reply must be a decimal count, because int.Parse below runs
				// outside any try block.
				string cardTableSpecSize = "5000";
				if ((retInfo = tPrinter.Connect()) == String.Empty)
				{
					Dictionary<string, string> contentsDic;
					try
					{
						contentsDic = PrinterEx.FSDirList(tPrinter.GetPrinter(), Resources.STR_ICCARD_AD_PATH, 3, 10);
					}
					catch
					{
						tPrinter.Disconnect();
						Result.Add(tPrinter.PrinterID.ToString(), Resources.STR_XML_FAILED);
						continue;
					}

					if (contentsDic == null)
					{
						tPrinter.Disconnect();
						Result.Add(tPrinter.PrinterID.ToString(), Resources.STR_XML_FAILED);
						continue;
					}

					//Get max set number.
					if (contentsDic.ContainsKey(Resources.STR_ENROLL_TABLE_SPEC_TYPE))
					{
						try
						{
							cardTableSpecSize = PrinterEx.FSUpload(tPrinter.GetPrinter(), Resources.STR_ENROLL_TABLE_SPEC_PATH, 0, int.Parse(contentsDic[Resources.STR_ENROLL_TABLE_SPEC_TYPE]));
						}
						catch
						{
							tPrinter.Disconnect();
							Result.Add(tPrinter.PrinterID.ToString(), Resources.STR_XML_FAILED);
							continue;
						}
					}

					//Compare number of setting user with max set number.
					if (UserRecordList.Count > int.Parse(cardTableSpecSize))
					{
						tPrinter.Disconnect();
						Result.Add(tPrinter.PrinterID.ToString(), Resources.STR_XML_EXCEED_MAX_NUM);
						continue;
					}

					//Dounload file of CardTable.dat.
					try
					{
						// CardTable.dat is sent before PJAEIC.bin. If the second download fails,
						// the first file stays on the printer and the result is still a failure.
						PrinterEx.FSDownload(tPrinter.GetPrinter(), Rawdata.Length, Resources.STR_CARDTABLE_DAT_PATH, Rawdata);
					}
					catch
					{
						tPrinter.Disconnect();
						Result.Add(tPrinter.PrinterID.ToString(), Resources.STR_XML_FAILED);
						continue;
					}

					//Dounload file of PJAEIC.bin.
					try
					{
						PrinterEx.FSDownload(tPrinter.GetPrinter(), Pjaedata.Length, Resources.STR_PJAEIC_PATH, Pjaedata);
					}
					catch
					{
						tPrinter.Disconnect();
						Result.Add(tPrinter.PrinterID.ToString(), Resources.STR_XML_FAILED);
						continue;
					}

					//Disconnect from printer.
					tPrinter.Disconnect();

				}
				else
				{
					//Connection failed.
					Result.Add(tPrinter.PrinterID.ToString(), Resources.STR_XML_FAILED);
					continue;
				}

				//Response message of transmit generated at this time
				Result.Add(tPrinter.PrinterID.ToString(), Resources.STR_XML_SUCCEEDED);
			}
		}

		#endregion


		#region Private Fields

		/// <summary>
		/// name Field
		/// </summary>
		private string name;

		/// <summary>
		/// List of userrecord object
		/// </summary>
		private List<UserRecord> userRecordList = new List<UserRecord>();

		/// <summary>
		/// updatedate Field
		/// </summary>
		private DateTime updateDate;

		/// <summary>
		/// List of option item about user-registration
		/// </summary>
		private List<string> optionItem = new List<string>();

		/// <summary>
		/// List of target printer object
		/// </summary>
		private List<TargetPrinter> printerList = new List<TargetPrinter>();

		/// <summary>
		/// rawdata Field of Binary data
		/// </summary>
		private byte[] rawdata;

		/// <summary>
		/// Field of PJAEIC Binary data
		/// </summary>
		private byte[] pjaedata;

		/// <summary>
		/// result Field(KeyValuePair)
		/// </summary>
		private Dictionary<string, string> result = new Dictionary<string, string>();

		/// <summary>
		/// Flag to update cardid
		/// </summary>
		private bool updateCardIdFlag;

		#endregion
	}


	/// <summary>
	/// AclRegistration class
	/// </summary>
	public class AclRegistration
	{
		#region Getter/Setter Method

		/// <summary>
		/// Getter Method for Name Field
		/// </summary>
		/// <returns>string name</returns>
		public string GetName()
		{
			return name;
		}


		/// <summary>
		/// Setter Method for Name Field
		/// </summary>
		/// <param name="id">string name</param>
		public void SetName(string id)
		{
			name = id;
		}


		/// <summary>
		/// Getter Method for PossibleValues Field
		/// </summary>
		/// <returns>List possibleValues</returns>
		public List<string> GetPossibleValues()
		{
			return possibleValues;
		}


		/// <summary>
		/// Setter Method for PossibleValues Field
		/// </summary>
		/// <param name="values">List values</param>
		public void SetPossibleValues(List<string> values)
		{
			// The list reference is stored, not copied, so later changes by the caller show up
			// here.
			possibleValues = values;
		}


		/// <summary>
		/// Getter Method for Value Field
		/// </summary>
		/// <returns>string value</returns>
		public string GetValue()
		{
			return value;
		}


		/// <summary>
		/// Setter Method for Value Field
		/// </summary>
		/// <param name="id">string value</param>
		public void SetValue(string id)
		{
			value = id;
		}

		#endregion


		#region Private Fields

		/// <summary>
		/// name Field
		/// </summary>
		private string name;


		/// <summary>
		/// possibleValues Field(List object)
		/// </summary>
		private List<string> possibleValues;


		/// <summary>
		/// value Field
		/// </summary>
		private string value;

		#endregion
	}

	/// <summary>
	/// UserRecord class
	/// </summary>
	public class UserRecord : ICloneable
	{
		#region Constructors

		/// <summary>
		/// UserRecord constructor
		/// </summary>
		public UserRecord()
		{
		}

		/// <summary>
		/// UserRecord destructor
		/// </summary>
		~UserRecord()
		{
		}

		#endregion


		#region Getter/Setter Method

		/// <summary>
		/// Getter/Setter Method for UserRecord Name Field
		/// </summary>
		/// <returns>string name</returns>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}


		/// <summary>
		/// Getter/Setter Method for UserRecord Id Field
		/// </summary>
		/// <returns>string id</returns>
		public string Cardid
		{
			get
			{
				return cardid;
			}
			set
			{
				cardid = value;
			}
		}
		/// <summary>
		/// Getter/Setter Method for UserRecord Pin Field
		/// </summary>
		/// <returns>string pin</returns>
		public string Pin
		{
			get
			{
				return pin;
			}
			set
			{
				pin = value;
			}
		}
		/// <summary>
		/// Getter Method for OptionItem Field
		/// </summary>
		/// <returns>Dictionary optiontItem</returns>
		public Dictionary<string, string> OptionItem
		{
			get
			{
				return optionItem;
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Create a copy of this record
		/// </summary>
		/// <returns>object</returns>
		public object Clone()
		{
			UserRecord clonedRecord = new UserRecord();
			clonedRecord.Name = Name;
			clonedRecord.Cardid = Cardid;
			clonedRecord.Pin = Pin;

			// The option entries go into the clone's own dictionary, so adding or removing keys on
			// one record does not affect the other.
			foreach (string key in OptionItem.Keys)
			{
				clonedRecord.OptionItem.Add(key, OptionItem[key]);
			}

			return clonedRecord;
		}
		#endregion

		#region Private Fields

		/// <summary>
		/// name Field
		/// </summary>
		private string name;

		/// <summary>
		/// cardid Field
		/// </summary>
		private string cardid;

		/// <summary>
		/// pin Field
		/// </summary>
		private string pin;

		/// <summary>
		/// Option item about user-registration
		/// </summary>
		private Dictionary<string, string> optionItem = new Dictionary<string, string>();

		#endregion
	}
}
