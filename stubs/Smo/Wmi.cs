// A plain stand-in for SQL Server Management Objects (SMO), namespace Microsoft.SqlServer.Management.Smo.Wmi:
// only what 005 and 007 use. Where SMO asks the WMI provider, this reads and writes the registry keys that SQL
// Server setup keeps for this machine's instances and services, in the 32- or 64-bit view the caller picks.
// A machine without those keys (any machine without SQL Server) has no instances and no services.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Microsoft.SqlServer.Management.Smo.Wmi
{
	/// <summary>
	/// SMO's ProviderArchitecture also has a Default member with value 0, which this stub leaves
	/// out, so an unset ProviderArchitecture is an unnamed 0 and OpenKey then reads the registry
	/// view of the running process.
	/// </summary>
	public enum ProviderArchitecture { Use32bit = 32, Use64bit = 64 }

	public class WmiConnectionInfo
	{
		private ProviderArchitecture m_providerArchitecture;

		public ProviderArchitecture ProviderArchitecture
		{
			get { return m_providerArchitecture; }
			set { m_providerArchitecture = value; }
		}
	}

	//----------------------------------------------------------------------------------------------
	// ManagedComputer: the local machine
	//----------------------------------------------------------------------------------------------
	public class ManagedComputer
	{
		internal const string SQLSERVERKEY = @"SOFTWARE\Microsoft\Microsoft SQL Server";

		private WmiConnectionInfo        m_connectionSettings = new WmiConnectionInfo();
		private ServerInstanceCollection m_serverInstances;
		private ServiceCollection        m_services;

		public WmiConnectionInfo ConnectionSettings
		{
			get { return m_connectionSettings; }
		}

		/// <summary>Reads the instances through the chosen provider architecture.</summary>
		public void Initialize()
		{
			Refresh();
			m_serverInstances = new ServerInstanceCollection(this);
		}

		public void Refresh()
		{
			m_serverInstances = null;
			m_services = null;
		}

		public ServerInstanceCollection ServerInstances
		{
			get
			{
				if (m_serverInstances == null)
					m_serverInstances = new ServerInstanceCollection(this);
				return m_serverInstances;
			}
		}

		public ServiceCollection Services
		{
			get
			{
				if (m_services == null)
					m_services = new ServiceCollection(this);
				return m_services;
			}
		}

		/// <summary>HKEY_LOCAL_MACHINE\path in the chosen view, or null when it is absent.</summary>
		internal RegistryKey OpenKey(string path, bool writable)
		{
			RegistryView view = RegistryView.Default;
			if (m_connectionSettings.ProviderArchitecture == ProviderArchitecture.Use32bit)
				view = RegistryView.Registry32;
			else if (m_connectionSettings.ProviderArchitecture == ProviderArchitecture.Use64bit)
				view = RegistryView.Registry64;
			using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
				return hklm.OpenSubKey(path, writable);
		}
	}

	//----------------------------------------------------------------------------------------------
	// Instances: "Instance Names\SQL" maps each instance name to its key, e.g. MSSQL12.SQLEXPRESS
	//----------------------------------------------------------------------------------------------
	public class ServerInstanceCollection : IEnumerable
	{
		private List<ServerInstance> m_list = new List<ServerInstance>();

		internal ServerInstanceCollection(ManagedComputer computer)
		{
			using (RegistryKey names = computer.OpenKey(ManagedComputer.SQLSERVERKEY + @"\Instance Names\SQL", false))
			{
				if (names != null)
					foreach (string name in names.GetValueNames())
						m_list.Add(new ServerInstance(computer, name, Convert.ToString(names.GetValue(name))));
			}
		}

		public IEnumerator GetEnumerator()
		{
			return m_list.GetEnumerator();
		}

		/// <summary>null when no instance has that name.</summary>
		public ServerInstance this[string name]
		{
			get { return m_list.Find(delegate(ServerInstance i) { return string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase); }); }
		}
	}

	public class ServerInstance
	{
		private ManagedComputer           m_computer;
		private string                    m_name;
		private string                    m_instanceKey;
		private ServerProtocolCollection  m_serverProtocols;

		internal ServerInstance(ManagedComputer computer, string name, string instanceKey)
		{
			m_computer    = computer;
			m_name        = name;
			m_instanceKey = instanceKey;
		}

		public string Name
		{
			get { return m_name; }
		}

		public ServerProtocolCollection ServerProtocols
		{
			get
			{
				if (m_serverProtocols == null)
					m_serverProtocols = new ServerProtocolCollection(m_computer,
						ManagedComputer.SQLSERVERKEY + @"\" + m_instanceKey + @"\MSSQLServer\SuperSocketNetLib");
				return m_serverProtocols;
			}
		}

		public void Refresh()
		{
			m_serverProtocols = null;
		}
	}

	//----------------------------------------------------------------------------------------------
	// Network protocols: SuperSocketNetLib\<protocol>, its Enabled value and its IP address keys
	//----------------------------------------------------------------------------------------------
	public class ServerProtocolCollection
	{
		private ManagedComputer                    m_computer;
		private string                             m_key;
		private Dictionary<string, ServerProtocol> m_protocols = new Dictionary<string, ServerProtocol>(StringComparer.OrdinalIgnoreCase);

		internal ServerProtocolCollection(ManagedComputer computer, string key)
		{
			m_computer = computer;
			m_key      = key;
		}

		/// <summary>null when the instance has no such protocol.</summary>
		public ServerProtocol this[string name]
		{
			get
			{
				ServerProtocol protocol;
				if (!m_protocols.TryGetValue(name, out protocol))
				{
					using (RegistryKey key = m_computer.OpenKey(m_key + @"\" + name, false))
					{
						if (key == null)
							return null;
					}
					protocol = new ServerProtocol(m_computer, m_key + @"\" + name);
					m_protocols[name] = protocol;
				}
				return protocol;
			}
		}
	}

	public class ServerProtocol
	{
		private ManagedComputer           m_computer;
		private string                    m_key;
		private bool?                     m_isEnabled;
		private ServerIPAddressCollection m_ipAddresses;

		internal ServerProtocol(ManagedComputer computer, string key)
		{
			m_computer = computer;
			m_key      = key;
		}

		public bool IsEnabled
		{
			get
			{
				if (!m_isEnabled.HasValue)
				{
					using (RegistryKey key = m_computer.OpenKey(m_key, false))
						m_isEnabled = key != null && Convert.ToInt32(key.GetValue("Enabled", 0)) == 1;
				}
				return m_isEnabled.Value;
			}
			set { m_isEnabled = value; }
		}

		public ServerIPAddressCollection IPAddresses
		{
			get
			{
				if (m_ipAddresses == null)
					m_ipAddresses = new ServerIPAddressCollection(m_computer, m_key);
				return m_ipAddresses;
			}
		}

		/// <summary>Writes IsEnabled and the changed address properties back.</summary>
		public void Alter()
		{
			using (RegistryKey key = m_computer.OpenKey(m_key, true))
			{
				if (m_isEnabled.HasValue)
					key.SetValue("Enabled", m_isEnabled.Value ? 1 : 0, RegistryValueKind.DWord);
			}
			if (m_ipAddresses != null)
				m_ipAddresses.Alter();
		}

		public void Refresh()
		{
			m_isEnabled = null;
			m_ipAddresses = null;
		}
	}

	public class ServerIPAddressCollection
	{
		private ManagedComputer                     m_computer;
		private string                              m_key;
		private Dictionary<string, ServerIPAddress> m_addresses = new Dictionary<string, ServerIPAddress>(StringComparer.OrdinalIgnoreCase);

		internal ServerIPAddressCollection(ManagedComputer computer, string key)
		{
			m_computer = computer;
			m_key      = key;
		}

		/// <summary>An address key such as IP1 or IPAll; null when absent.</summary>
		public ServerIPAddress this[string name]
		{
			get
			{
				ServerIPAddress address;
				if (!m_addresses.TryGetValue(name, out address))
				{
					using (RegistryKey key = m_computer.OpenKey(m_key + @"\" + name, false))
					{
						if (key == null)
							return null;
						address = new ServerIPAddress(m_computer, m_key + @"\" + name, key);
					}
					m_addresses[name] = address;
				}
				return address;
			}
		}

		internal void Alter()
		{
			foreach (ServerIPAddress address in m_addresses.Values)
				address.Alter();
		}
	}

	public class ServerIPAddress
	{
		private ManagedComputer             m_computer;
		private string                      m_key;
		private IPAddressPropertyCollection m_properties = new IPAddressPropertyCollection();

		internal ServerIPAddress(ManagedComputer computer, string path, RegistryKey key)
		{
			m_computer = computer;
			m_key      = path;
			foreach (string name in key.GetValueNames())
				m_properties.Add(new IPAddressProperty(name, key.GetValue(name)));
		}

		public IPAddressPropertyCollection IPAddressProperties
		{
			get { return m_properties; }
		}

		internal void Alter()
		{
			using (RegistryKey key = m_computer.OpenKey(m_key, true))
			{
				foreach (IPAddressProperty property in m_properties.Changed())
					key.SetValue(property.Name, property.Value);
			}
		}
	}

	public class IPAddressPropertyCollection
	{
		private List<IPAddressProperty> m_list = new List<IPAddressProperty>();

		/// <summary>null when the address has no such value.</summary>
		public IPAddressProperty this[string name]
		{
			get { return m_list.Find(delegate(IPAddressProperty p) { return string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase); }); }
		}

		internal void Add(IPAddressProperty property)
		{
			m_list.Add(property);
		}

		internal List<IPAddressProperty> Changed()
		{
			return m_list.FindAll(delegate(IPAddressProperty p) { return p.IsChanged; });
		}
	}

	public class IPAddressProperty
	{
		private string m_name;
		private object m_value;
		private bool   m_changed;

		internal IPAddressProperty(string name, object value)
		{
			m_name  = name;
			m_value = value;
		}

		internal string Name
		{
			get { return m_name; }
		}

		internal bool IsChanged
		{
			get { return m_changed; }
		}

		public object Value
		{
			get { return m_value; }
			set
			{
				m_value   = value;
				m_changed = true;
			}
		}
	}

	//----------------------------------------------------------------------------------------------
	// Services: the SQL Server ones among SYSTEM\CurrentControlSet\Services
	//----------------------------------------------------------------------------------------------
	public class ServiceCollection : IEnumerable
	{
		private List<Service> m_list = new List<Service>();

		internal ServiceCollection(ManagedComputer computer)
		{
			using (RegistryKey services = computer.OpenKey(@"SYSTEM\CurrentControlSet\Services", false))
			{
				if (services == null)
					return;
				foreach (string name in services.GetSubKeyNames())
				{
					string upper = name.ToUpperInvariant();
					// Only the database engine, Agent and Browser services are listed, matched by
					// key name; SMO's collection also holds other SQL Server services such as
					// full-text search, Analysis Services and Reporting Services.
					if (upper == "MSSQLSERVER" || upper.StartsWith("MSSQL$") || upper == "SQLSERVERAGENT" ||
						upper.StartsWith("SQLAGENT$") || upper == "SQLBROWSER")
					{
						using (RegistryKey service = services.OpenSubKey(name))
							m_list.Add(new Service(name, Convert.ToString(service.GetValue("ImagePath"))));
					}
				}
			}
		}

		public IEnumerator GetEnumerator()
		{
			return m_list.GetEnumerator();
		}
	}

	public class Service
	{
		private string m_name;
		private string m_pathName;

		internal Service(string name, string pathName)
		{
			m_name     = name;
			m_pathName = pathName;
		}

		public string Name
		{
			get { return m_name; }
		}

		/// <summary>The service's command line.</summary>
		public string PathName
		{
			get { return m_pathName; }
		}
	}
}
