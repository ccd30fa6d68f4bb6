using System;
using System.Collections.Generic;

namespace CommonAppBaseNetStandard.Model
{
    public enum CustomFieldTypes
    {
        /// <summary>
        /// RegularExpression and ComboBox go with the RegularExpression and ComboBoxOptions
        /// properties.
        /// </summary>
        String, Boolean, Distance, Expenses, MaterialExpenses, Integer, Float, RegularExpression, ComboBox
    }

    public interface ICustomFieldDescriptionBase
    {
        CustomFieldTypes CustomFieldType { get; }

        List<String> ComboBoxOptions { get; set; }

        bool Required { get;  }

        String Unit { get; }

        String Description { get; }

        String CustomFieldName { get;  }


        
        /// <summary>
        /// this allows arbitrary regular expressions to be used
        /// </summary>
        String RegularExpression { get; set; }

        /// <summary>
        /// <c>true</c> if the contents of this column should be summed up when performing a search/grouping
        /// </summary>
        Boolean Summable { get; set;  }

        /// <summary>
        /// Reads the value from one of the entity's Custom1 to Custom15 slots.
        /// </summary>
        String GetCustomFieldValue(ICustomFieldEntity e);
    }
}
