/*
 * Holds fifteen numbered custom field description slots, each setter stamping its slot number onto
 * the description it receives. The constructor fills every public property through reflection, so
 * a new container has all fifteen slots populated and indexed 1 to 15. Deserialize builds such a
 * container first and then passes the json to FromJson, while InitBlankState returns the filled
 * container unchanged.
 */
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

using CommonAppBaseNetStandard.Extensions;

namespace CommonAppBaseNetStandard.Model
{
	public class ClientSideCustomFieldDescriptionsContainer
	{
		/// <summary>
		/// Backing fields for the fifteen slots; only the property setters write them, which is
		/// where CustomFieldIndex gets assigned.
		/// </summary>
		private ClientSideCustomFieldDescription _timeEntry1;
		private ClientSideCustomFieldDescription _timeEntry2;
		private ClientSideCustomFieldDescription _timeEntry3;
		private ClientSideCustomFieldDescription _timeEntry4;
		private ClientSideCustomFieldDescription _timeEntry5;
		private ClientSideCustomFieldDescription _timeEntry6;
		private ClientSideCustomFieldDescription _timeEntry7;
		private ClientSideCustomFieldDescription _timeEntry8;
		private ClientSideCustomFieldDescription _timeEntry9;
		private ClientSideCustomFieldDescription _timeEntry10;
		private ClientSideCustomFieldDescription _timeEntry11;
		private ClientSideCustomFieldDescription _timeEntry12;
		private ClientSideCustomFieldDescription _timeEntry13;
		private ClientSideCustomFieldDescription _timeEntry14;
		private ClientSideCustomFieldDescription _timeEntry15;

		/// <summary>
		/// The index is written onto the assigned object itself, so one instance placed in two
		/// slots keeps the later number: assigning d to TimeEntry3 and then to TimeEntry7 leaves
		/// both slots returning d with index 7. A null value clears the slot without stamping
		/// anything.
		/// </summary>
		public ClientSideCustomFieldDescription TimeEntry1 { get => _timeEntry1; set { _timeEntry1 = value; if (value != null) { _timeEntry1.CustomFieldIndex = 1; } } }
		public ClientSideCustomFieldDescription TimeEntry2 { get => _timeEntry2; set { _timeEntry2 = value; if (value != null) { _timeEntry2.CustomFieldIndex = 2; } } }
		public ClientSideCustomFieldDescription TimeEntry3 { get => _timeEntry3; set { _timeEntry3 = value; if (value != null) { _timeEntry3.CustomFieldIndex = 3; } } }
		public ClientSideCustomFieldDescription TimeEntry4 { get => _timeEntry4; set { _timeEntry4 = value; if (value != null) { _timeEntry4.CustomFieldIndex = 4; } } }
		public ClientSideCustomFieldDescription TimeEntry5 { get => _timeEntry5; set { _timeEntry5 = value; if (value != null) { _timeEntry5.CustomFieldIndex = 5; } } }
		public ClientSideCustomFieldDescription TimeEntry6 { get => _timeEntry6; set { _timeEntry6 = value; if (value != null) { _timeEntry6.CustomFieldIndex = 6; } } }
		public ClientSideCustomFieldDescription TimeEntry7 { get => _timeEntry7; set { _timeEntry7 = value; if (value != null) { _timeEntry7.CustomFieldIndex = 7; } } }
		public ClientSideCustomFieldDescription TimeEntry8 { get => _timeEntry8; set { _timeEntry8 = value; if (value != null) { _timeEntry8.CustomFieldIndex = 8; } } }
		public ClientSideCustomFieldDescription TimeEntry9 { get => _timeEntry9; set { _timeEntry9 = value; if (value != null) { _timeEntry9.CustomFieldIndex = 9; } } }
		public ClientSideCustomFieldDescription TimeEntry10 { get => _timeEntry10; set { _timeEntry10 = value; if (value != null) { _timeEntry10.CustomFieldIndex = 10; } } }
		public ClientSideCustomFieldDescription TimeEntry11 { get => _timeEntry11; set { _timeEntry11 = value; if (value != null) { _timeEntry11.CustomFieldIndex = 11; } } }
		public ClientSideCustomFieldDescription TimeEntry12 { get => _timeEntry12; set { _timeEntry12 = value; if (value != null) { _timeEntry12.CustomFieldIndex = 12; } } }
		public ClientSideCustomFieldDescription TimeEntry13 { get => _timeEntry13; set { _timeEntry13 = value; if (value != null) { _timeEntry13.CustomFieldIndex = 13; } } }
		public ClientSideCustomFieldDescription TimeEntry14 { get => _timeEntry14; set { _timeEntry14 = value; if (value != null) { _timeEntry14.CustomFieldIndex = 14; } } }
		public ClientSideCustomFieldDescription TimeEntry15 { get => _timeEntry15; set { _timeEntry15 = value; if (value != null) { _timeEntry15.CustomFieldIndex = 15; } } }
		
		// every field starts unconfigured (no description), so unconfigured fields are valid and not summable
		public ClientSideCustomFieldDescriptionsContainer()
		{
			// GetProperties returns every public property, so any other public property must
			// accept a ClientSideCustomFieldDescription or SetValue throws; each SetValue goes
			// through the setter, which assigns the index.
			foreach (var property in GetType().GetProperties())
				property.SetValue(this, new ClientSideCustomFieldDescription());
		}

		/// <summary>
		/// The json is applied on top of a container whose slots are already filled and indexed,
		/// and FromJson's result is what callers receive.
		/// </summary>
		public static ClientSideCustomFieldDescriptionsContainer Deserialize(string json)
		{
			return new ClientSideCustomFieldDescriptionsContainer().FromJson(json);
		}

		/// <summary>
		/// Gives the same result as calling the constructor: fifteen fresh descriptions indexed 1
		/// to 15.
		/// </summary>
		public static ClientSideCustomFieldDescriptionsContainer InitBlankState()
		{
			return new ClientSideCustomFieldDescriptionsContainer();
		}
	}
}
