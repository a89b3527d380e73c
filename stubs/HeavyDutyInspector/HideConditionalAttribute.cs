// Stand-in for HeavyDutyInspector's HideConditional (Unity inspector attributes): holds the condition that hid a field in the editor; nothing reads it here.
using UnityEngine;

namespace HeavyDutyInspector
{
	public class HideConditionalAttribute : PropertyAttribute
	{
		public string conditionField;
		public object[] values;

		public HideConditionalAttribute(string conditionField, bool value)
		{
			this.conditionField = conditionField;
			values = new object[] { value };
		}

		public HideConditionalAttribute(string conditionField, int[] values)
		{
			this.conditionField = conditionField;
			this.values = new object[values.Length];
			for (int i = 0; i < values.Length; i++)
				this.values[i] = values[i];
		}
	}
}
