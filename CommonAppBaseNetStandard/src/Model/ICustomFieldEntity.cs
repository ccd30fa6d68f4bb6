/*
 * Gives an ID and fifteen string custom field slots, Custom1 to Custom15, which are the same
 * fields ApiTimeEntry copies. ITimeEntry inherits them, and
 * ICustomFieldDescriptionBase.GetCustomFieldValue reads from this type.
 */
using System;

namespace CommonAppBaseNetStandard.Model
{
    public interface ICustomFieldEntity
    {
        int ID { get; }

        String Custom1 { get; set; }

        String Custom2 { get; set; }

        String Custom3 { get; set; }

        String Custom4 { get; set; }

        String Custom5 { get; set; }

        String Custom6 { get; set; }

        String Custom7 { get; set; }

        String Custom8 { get; set; }

        String Custom9 { get; set; }

        String Custom10 { get; set; }

        String Custom11 { get; set; }

        String Custom12 { get; set; }

        String Custom13 { get; set; }

        String Custom14 { get; set; }

        String Custom15 { get; set; }
    }
}
