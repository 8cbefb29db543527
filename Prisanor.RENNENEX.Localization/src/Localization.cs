/*
 * Loads localized text from an OLE DB database into an in-memory tree of languages, modules and
 * strings, and answers lookups by language ID, module name and string name. Languages.Load reads
 * dbo_Language and adds a Language for each ID not yet present. It then asks that language's
 * Modules to reload from dbo_String, grouping rows into Module objects by their module-name
 * column. LocalizationFunctions keeps one static Languages instance shared by all callers, so
 * LoadStrings must run before GetLocalizedText can find anything. The three collections implement
 * IBindingList for data binding; they allow adding, editing and removing items but throw
 * NotSupportedException for sorting, searching and indexing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Collections;
using System.Data;
using System.Data.OleDb;

namespace Prisanor.RENNENEX.Localization
{
	#region Language

	public class Language
	{
		private Languages m_parentCollection;
		private long      m_languageID;
		private string    m_languageCode;
		private string    m_languageName;
		private bool      m_isActive;
		/// <summary>
		/// Copied from the parent collection when the constructor runs, so it does not follow later
		/// changes to Languages.ConnectionString.
		/// </summary>
		private string    m_connectionString;
		private Modules   m_modules;

		/// <summary>
		/// ParentCollection must not be null, because its ConnectionString is read here and becomes
		/// the string that Modules.Load connects with.
		/// </summary>
		public Language( Languages ParentCollection,
			long LanguageID, string LanguageCode, string LanguageName, bool IsActive)
		{
			m_parentCollection = ParentCollection;
			m_languageID       = LanguageID;
			m_languageCode     = LanguageCode;
			m_languageName     = LanguageName;
			m_isActive         = IsActive;
			m_connectionString = ParentCollection.ConnectionString;
			m_modules          = new Modules(this);
		}
     
		#region Properties
		public Languages Languages
		{
			get
			{
				return m_parentCollection;
			}
		}
 
		public long LanguageID
		{
			get
			{
				return m_languageID;
			}
			set
			{
				m_languageID = value;
			}
		}
 
		public string LanguageCode
		{
			get
			{
				return m_languageCode;
			}
			set
			{
				m_languageCode = value;
			}
		}
 
		public string LanguageName
		{
			get
			{
				return m_languageName;
			}
			set
			{
				m_languageName = value;
			}
		}
 
		public bool IsActive
		{
			get
			{
				return m_isActive;
			}
			set
			{
				m_isActive= value;
			}
		}
 
		public Modules Modules
		{
			get
			{
				return m_modules;
			}
		}
 
		public string ConnectionString
		{
			get
			{
				return m_connectionString;
			}
		}
		#endregion
 
		#region Methods
 
		public void Save()
		{
		}
		#endregion

		/// <summary>
		/// Composite format string for the ACE OLE DB provider; the {0} slot takes the Data Source
		/// value when a caller passes it through string.Format.
		/// </summary>
		public static string RawConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0; Data Source={0};";
	}
	#endregion


	#region Languages

	public class Languages : CollectionBase, IBindingList
	{
		string m_connectionString;

		#region IBindingList Members
		private ListChangedEventArgs resetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1);

		event ListChangedEventHandler IBindingList.ListChanged
		{
			add{onListChanged +=value;}
			remove{onListChanged -=value;}
		}
        
		private ListChangedEventHandler onListChanged;

		/// <summary>
		/// Invokes the handlers attached through the explicit IBindingList.ListChanged event, and
		/// does nothing when none are attached.
		/// </summary>
		protected virtual void OnListChanged(ListChangedEventArgs ev)
		{
			if (onListChanged != null)
			{
				onListChanged(this, ev);
			}
		}
      
		bool IBindingList.AllowEdit
		{
			get{return true;}
		}

		bool IBindingList.AllowNew
		{
			get{return true;}
		}

		bool IBindingList.AllowRemove
		{
			get{return true;}
		}

		bool IBindingList.SupportsChangeNotification
		{
			get{return true;}
		}

		bool IBindingList.SupportsSearching
		{
			get{return false;}
		}

		bool IBindingList.SupportsSorting
		{
			get{return false;}
		}

		/// <summary>
		/// A new Language has ID 0, an empty code and name, and is inactive. Its constructor copies
		/// this collection's ConnectionString, so that value must be set before an item is added.
		/// </summary>
		object IBindingList.AddNew()
		{
			Language item = new Language(this, 0, "", "", false);
			List.Add(item);
			return item;
		}

		bool IBindingList.IsSorted
		{
			get{throw new NotSupportedException();}
		}

		ListSortDirection IBindingList.SortDirection
		{
			get{throw new NotSupportedException();}
		}

		PropertyDescriptor IBindingList.SortProperty
		{
			get{throw new NotSupportedException();}
		}

		void IBindingList.AddIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}

		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			throw new NotSupportedException();
		}

		int IBindingList.Find(PropertyDescriptor property, object key)
		{
			throw new NotSupportedException();
		}

		void IBindingList.RemoveIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}

		void IBindingList.RemoveSort()
		{
			throw new NotSupportedException();
		}

		#endregion
 
		#region Get Collection element by index or key

		public Language AddNew()
		{
			return (Language)((IBindingList)this).AddNew();
		}
		public Language this[int index]
		{
			get
			{
				// Returns null instead of throwing when the index is out of range.
				return (index < 0 || index >= List.Count)? null : (Language) List[index];
			}
		}
 
		/// <summary>
		/// Linear search by exact, case-sensitive name that returns the first match, or null if
		/// none matches.
		/// </summary>
		public Language this[string languageName]
		{
			get
			{
				Language Result = null;
				foreach (Language currLanguage in List)
				{
					if (currLanguage.LanguageName == languageName)
					{
						Result = currLanguage;
						break;
					}
				}
				return Result;
			}
		}
 
		/// <summary>
		/// Matches on LanguageID rather than position. An int argument binds to the positional
		/// indexer above, so ID lookups must pass a long.
		/// </summary>
		public Language this[long languageID]
		{
			get
			{
				Language Result = null;
				foreach (Language currLanguage in List)
				{
					if (currLanguage.LanguageID == languageID)
					{
						Result = currLanguage;
						break;
					}
				}
				return Result;
			}
		}
		#endregion


		#region Find string in any language for given module

		/// <summary>
		/// Walks every language with the given ID, then modules with the given name, then strings
		/// with the given name, and returns the first match. It returns null when no language,
		/// module or string matches.
		/// </summary>
		public MyString FindStringByStringName(long LanguageID, string ModuleName, string StringName)
		{
			foreach(Language currLanguage in this.InnerList)
				if (currLanguage.LanguageID == LanguageID)
					foreach(Module currModule in currLanguage.Modules)
						if (currModule.ModuleName == ModuleName)
						foreach(MyString currString in currModule.MyStrings)
								if (currString.MyStringName == StringName)
									return currString;
			return null;
		}

		#endregion

		public string ConnectionString
		{
			set
			{
				m_connectionString = value;
			}
			get
			{
				return m_connectionString;
			}
		}
		
		#region Load Methods 

		/// <summary>
		/// Reads every row of dbo_Language, active or not, and reloads the modules of each one.
		/// Each language already in the collection keeps its code, name and IsActive values and the
		/// connection string it copied when it was created.
		/// </summary>
		public void Load(string ConnectionString)
		{
			// Stored before any AddNew call, because each new Language copies this value in its
			// constructor.
			m_connectionString = ConnectionString;

			OleDbConnection aConnection = new OleDbConnection(ConnectionString);

			try
			{
				OleDbCommand aCommand   = new OleDbCommand("SELECT * FROM dbo_Language", aConnection);
				aConnection.Open();

				OleDbDataReader aReader = aCommand.ExecuteReader(CommandBehavior.Default);

				while (aReader.Read())
				{
					// Declared long so that this[LanguageID] on the next line uses the ID indexer.
					// Column order assumed: 0 ID, 1 code, 2 name, 3 IsActive.
					long LanguageID = aReader.GetInt32(0);

					Language currLanguage = this[LanguageID]; 
						
					if (currLanguage == null)
					{
						currLanguage = this.AddNew();
						currLanguage.LanguageID   = aReader.GetInt32(0);
						currLanguage.LanguageCode = aReader.GetString(1);
						currLanguage.LanguageName = aReader.GetString(2);
						currLanguage.IsActive     = aReader.GetBoolean(3);
					}

					// Runs for new and existing languages alike; Modules.Load clears the module
					// list before reading, so repeated loads replace the strings rather than
					// doubling them.
					currLanguage.Modules.Load(LanguageID);
				}
			}
			catch(Exception e)
			{
				// Wraps any failure with the method name as its message; the original error is
				// kept as InnerException.
				throw new Exception("Languages.Load(String ConnectionString)", e);
			}
			finally
			{
				if (aConnection != null)
					if (aConnection.State != ConnectionState.Closed)
						aConnection.Close();
			}
		}

		/// <summary>
		/// langName must name a language already in this collection, and the source language must
		/// be named exactly "English". Copying happens only while the target's ID is still 0, as
		/// AddNew leaves it. For example, a new "German" entry receives every English module name
		/// and string name, each with empty text.
		/// </summary>
		public void DuplicateEnglishStringsIntoNewLanguage(string langName)
		{
			Language newLang = this[langName];

			if(newLang.LanguageID == 0)
			{
				Language EnglishLanguage = this["English"];

				foreach(Module currModule in EnglishLanguage.Modules)
				{
					// Each copy is linked to the target's Modules collection, but its string list
					// starts empty and is filled from the English names in the loop below.
					Module newModule = new Module(newLang.Modules, currModule.ModuleName);

					foreach(MyString currString in currModule.MyStrings)
					{
						newModule.AddNewString(currString.MyStringName, "");
					}

					newLang.Modules.Add(newModule);
				}
			}
		}

		
		/// <summary>
		/// Adds only languages whose IsActive column is nonzero. Every such language is added, but
		/// only the one whose ID equals LanguageID has its modules reloaded. The others keep
		/// whatever modules they already held.
		/// </summary>
		public void Load(string ConnectionString, long LanguageID)
		{
			m_connectionString = ConnectionString;
 
			OleDbConnection aConnection = new OleDbConnection(ConnectionString);
			try
			{
				OleDbCommand aCommand   = new OleDbCommand("SELECT * FROM dbo_Language WHERE IsActive <> 0", aConnection);
				aConnection.Open();

				OleDbDataReader aReader = aCommand.ExecuteReader(CommandBehavior.Default);

				while (aReader.Read())
				{
					long iLanguageID = aReader.GetInt32(0);

					Language currLanguage = this[iLanguageID]; 
						
					if (currLanguage == null)
					{
						currLanguage = this.AddNew();
						currLanguage.LanguageID   = aReader.GetInt32(0);
						currLanguage.LanguageCode = aReader.GetString(1);
						currLanguage.LanguageName = aReader.GetString(2);
						currLanguage.IsActive     = aReader.GetBoolean(3);
					}

					// For example, with active IDs 1 and 2 and LanguageID 2, both languages are
					// listed but only language 2 is queried in dbo_String.
					if (iLanguageID == LanguageID)
					{
						currLanguage.Modules.Load(iLanguageID);
					}
				}
				aReader.Dispose();
			}
			catch(Exception e)
			{
				throw new Exception("Languages.Load(String ConnectionString, long LanguageID)", e);
			}
			finally
			{
				if (aConnection != null)
					if (aConnection.State != ConnectionState.Closed)
						aConnection.Close();
			}
		}
		#endregion
	}
	#endregion


	#region Module

	public class Module 
	{
		private Modules   m_parentCollection;
		private string    m_moduleName;
		private MyStrings m_myStrings;

		/// <summary>
		/// The string list starts empty; strings are appended through AddNewString.
		/// </summary>
		public Module( 
			Modules ParentCollection,
			string ModuleName)
		{
			m_parentCollection = ParentCollection;
			m_moduleName       = ModuleName;
			m_myStrings        = new MyStrings();
		}
  
		#region Properties
		public Modules Modules
		{
			get
			{
				return m_parentCollection;
			}
		}
  
		public string ModuleName
		{
			get
			{
				return m_moduleName;
			}
			set
			{
				m_moduleName = value;
			}
		}
  
		public MyStrings MyStrings
		{
			get
			{
				return m_myStrings;
			}
			set
			{
				m_myStrings = value;
			}
		}

		#endregion
  
		#region Methods

		/// <summary>
		/// Always appends, even when a string with this name already exists. Lookups by name then
		/// return the earliest entry.
		/// </summary>
		public void AddNewString(String StringName, string StringText)
		{
			MyString newString = m_myStrings.AddNew();
			newString.MyStringName = StringName;
			newString.Text = StringText;
		}
 
		public void Save()
		{
		}
		#endregion
	}
	#endregion


	#region Modules

	public class Modules : CollectionBase, IBindingList
	{
		private Language m_parentLanguage;

		#region IBindingList Members
		private ListChangedEventArgs resetEvent  = new ListChangedEventArgs(ListChangedType.Reset, -1);

		event ListChangedEventHandler IBindingList.ListChanged
		{
			add{onListChanged +=value;}
			remove{onListChanged -=value;}
		}
        
		private ListChangedEventHandler onListChanged;

		protected virtual void OnListChanged(ListChangedEventArgs ev)
		{
			if (onListChanged != null)
			{
				onListChanged(this, ev);
			}
		}
      
		bool IBindingList.AllowEdit
		{
			get{return true;}
		}

		bool IBindingList.AllowNew
		{
			get{return true;}
		}

		bool IBindingList.AllowRemove
		{
			get{return true;}
		}

		bool IBindingList.SupportsChangeNotification
		{
			get{return true;}
		}

		bool IBindingList.SupportsSearching
		{
			get{return false;}
		}

		bool IBindingList.SupportsSorting
		{
			get{return false;}
		}

		/// <summary>
		/// Creates a module with an empty name linked back to this collection.
		/// </summary>
		object IBindingList.AddNew()
		{
			Module item = new Module(this, "");
			List.Add(item);
			return item;
		}

		bool IBindingList.IsSorted
		{
			get{throw new NotSupportedException();}
		}

		ListSortDirection IBindingList.SortDirection
		{
			get{throw new NotSupportedException();}
		}

		PropertyDescriptor IBindingList.SortProperty
		{
			get{throw new NotSupportedException();}
		}

		void IBindingList.AddIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}

		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			throw new NotSupportedException();
		}

		int IBindingList.Find(PropertyDescriptor property, object key)
		{
			throw new NotSupportedException();
		}

		void IBindingList.RemoveIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}

		void IBindingList.RemoveSort()
		{
			throw new NotSupportedException();
		}
      #endregion

		#region AddNew, Add

		public Module AddNew()
		{
			return (Module)((IBindingList)this).AddNew();
		}
  
		/// <summary>
		/// Adds straight to InnerList and returns the new item's index.
		/// </summary>
		public int Add(Module module)
		{
			return this.InnerList.Add(module);
		}

		#endregion
 
		#region Module get by index or name (key)

		public Module this[int index]
		{
			get
			{
				return (index < 0 || index >= List.Count)? null : (Module) List[index];
			}
		}

		public Module this[string ModuleName]
		{
			get
			{
				Module Result = null;
				foreach(Module currModule in List)
				{
					if (currModule.ModuleName == ModuleName)
					{
						Result = currModule;
						break;
					}
				}
				return Result;
			}
		}
		#endregion


		#region Load Modules  

		/// <summary>
		/// Requires a parent Language whose ConnectionString is set. The list is cleared first, so
		/// after an error it may be empty or only partly filled.
		/// </summary>
		public void Load(long languageid) 
		{
			OleDbConnection  aConnection = null;

			this.InnerList.Clear();

			try
			{
				aConnection = new OleDbConnection( m_parentLanguage.ConnectionString );
				// languageid is a long, so its text form contains only digits and a possible minus
				// sign.
				OleDbCommand aCommand = new OleDbCommand("SELECT * FROM dbo_String WHERE LanguageID = " + languageid.ToString(),  
					aConnection);
				aConnection.Open();
 
				OleDbDataAdapter adStrings = new OleDbDataAdapter(aCommand);

				OleDbDataReader aReader = aCommand.ExecuteReader(CommandBehavior.Default);

				while (aReader.Read())
				{
					// Columns assumed: 1 module name, 2 string name, 3 text. A module is created
					// the first time its name appears, and later rows with that name join the same
					// module.
					string sModuleName  = aReader.GetString(1);
 
					Module currModule = this[sModuleName]; 
						
					if (currModule == null)
					{
						currModule = new Module( this, sModuleName );
						this.Add(currModule);
					}
					// A database NULL in the text column becomes an empty string, because
					// GetString would throw on a NULL value.
					if (aReader.IsDBNull(3))
						currModule.AddNewString(aReader.GetString(2), "");
					else
						currModule.AddNewString(aReader.GetString(2), aReader.GetString(3));
				}
			}
			catch(Exception e)
			{
				// The exception is caught and only its message kept in a local, so the caller
				// receives no error.
				string err = e.Message;
			}
			finally
			{
				if (aConnection != null)
					aConnection.Close();
			}
		}


		#endregion

		#region Constructors
		public Modules(Language ParentLangauge)
		{
			m_parentLanguage = ParentLangauge;
		}
		#endregion
	}
	#endregion


	#region MyString

	public class MyString 
	{
		private MyStrings m_parentCollection;
		private string    m_myStringName;
		private string    m_text;
		/// <summary>
		/// Starts false; GetLocalizedText sets it to true once this string has been returned by a
		/// successful lookup.
		/// </summary>
		private bool      m_ReadFromMBS = false;

		public MyString( MyStrings ParentCollection,
			string MyStringName, string Text)
		{
			m_parentCollection = ParentCollection;
			m_myStringName = MyStringName;
			m_text = Text;
		}
     
		#region Properties
		public MyStrings MyStrings
		{
			get
			{
				return m_parentCollection;
			}
		}
 
		public string MyStringName
		{
			get
			{
				return m_myStringName;
			}
			set
			{
				m_myStringName = value;
			}
		}
     
		public string Text
		{
			get
			{
				return m_text;
			}
			set
			{
				m_text = value;
			}
		}

		public bool ReadFromMBS
		{
			get
			{
				return m_ReadFromMBS;
			}
			set
			{
				m_ReadFromMBS = value;
			}
		}

		#endregion

		
		#region Methods
		
		public void Save()
		{
		}
		#endregion
	}
	#endregion

	
	#region MyStrings

	public class MyStrings : CollectionBase, IBindingList
	{
		#region IBindingList Members
		private ListChangedEventArgs resetEvent  = new ListChangedEventArgs(ListChangedType.Reset, -1);

		event ListChangedEventHandler IBindingList.ListChanged
		{
			add{onListChanged +=value;}
			remove{onListChanged -=value;}
		}
        
		private ListChangedEventHandler onListChanged;

		protected virtual void OnListChanged(ListChangedEventArgs ev)
		{
			if (onListChanged != null)
			{
				onListChanged(this, ev);
			}
		}
      
		bool IBindingList.AllowEdit
		{
			get{return true;}
		}

		bool IBindingList.AllowNew
		{
			get{return true;}
		}

		bool IBindingList.AllowRemove
		{
			get{return true;}
		}

		bool IBindingList.SupportsChangeNotification
		{
			get{return true;}
		}

		bool IBindingList.SupportsSearching
		{
			get{return false;}
		}

		bool IBindingList.SupportsSorting
		{
			get{return false;}
		}

		object IBindingList.AddNew()
		{
			// Creates a string with an empty name and empty text, linked back to this collection.
			MyString item = new MyString(this, "", "");
			List.Add(item);
			return item;
		}

		bool IBindingList.IsSorted
		{
			get{throw new NotSupportedException();}
		}

		ListSortDirection IBindingList.SortDirection
		{
			get{throw new NotSupportedException();}
		}

		PropertyDescriptor IBindingList.SortProperty
		{
			get{throw new NotSupportedException();}
		}

		void IBindingList.AddIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}

		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			throw new NotSupportedException();
		}

		int IBindingList.Find(PropertyDescriptor property, object key)
		{
			throw new NotSupportedException();
		}

		void IBindingList.RemoveIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}

		void IBindingList.RemoveSort()
		{
			throw new NotSupportedException();
		}
      #endregion
 
		#region Adding MyStrings


		public MyString AddNew()
		{
			return (MyString)((IBindingList)this).AddNew();
		}
  
		#endregion
 
		#region Get MyStrings by index or name (key)

		public MyString this[int index]
		{
			get
			{
				return (index < 0 || index >= List.Count)? null : (MyString) List[index];
			}
		}
 
		/// <summary>
		/// Returns the first string with an exactly equal name, or null when none matches.
		/// </summary>
		public MyString this[string MyStringName]
		{
			get
			{
				MyString Result = null;
				foreach(MyString currMyString in List)
				{
					if (currMyString.MyStringName == MyStringName)
					{
						Result = currMyString;
						break;
					}
				}
				return Result;
			}
		}
		#endregion
	}
	#endregion


	#region LocalizationFunctions
	public class LocalizationFunctions
	{
		/// <summary>
		/// One collection shared by every caller in the process; both LoadStrings overloads fill
		/// this same instance.
		/// </summary>
		static public Languages AvailableLanguages = new Languages();
 
		/// <summary>
		/// Lists every active language but loads strings only for LanguageID.
		/// </summary>
		static public void LoadStrings(long LanguageID, string ConnectionString)
		{
			AvailableLanguages.Load(ConnectionString, LanguageID);
		}

		static public void LoadStrings(string ConnectionString)
		{
			AvailableLanguages.Load(ConnectionString);
		}

		/// <summary>
		/// Falls back to StringName itself when nothing matches, so a missing entry shows the key
		/// instead of null. For example, GetLocalizedText(3, "Main", "btnOK") returns "btnOK" if
		/// language 3 has no such string.
		/// </summary>
		static public string GetLocalizedText(long LanguageID, string ModuleName, string StringName)
		{
			string Result = StringName;

			MyString aString = AvailableLanguages.FindStringByStringName(LanguageID, ModuleName, StringName);
			if (aString != null)
			{
				Result = aString.Text;
				aString.ReadFromMBS = true;
			}
			return Result;
		}
	}
	#endregion
}
