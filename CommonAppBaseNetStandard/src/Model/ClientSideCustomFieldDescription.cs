/*
 * Concrete custom field description whose settings are plain overridable properties, with
 * validation taking an entity instead of a raw value.
 */
using Newtonsoft.Json;
using CommonAppBaseNetStandard.Extensions;



using Xamarin.Forms;

namespace CommonAppBaseNetStandard.Model
{
	public class ClientSideCustomFieldDescription : CustomFieldDescriptionBase
	{
		public override CustomFieldTypes CustomFieldType { get; set; }
		public override bool Required { get; set; }
		public override string Unit { get; set; }
		public override string Description { get; set; }
		public override bool Summable { get; set; }

		/// <summary>
		/// Reads this field's value from the entity, then applies the base rules to it.
		/// </summary>
		public bool Validate(ICustomFieldEntity entity, bool expectDbFormat, ref string validationError)
		{
			return base.Validate(GetCustomFieldValue(entity), expectDbFormat, ref validationError);
		}
	}
}
