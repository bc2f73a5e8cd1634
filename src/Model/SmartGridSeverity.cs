/*
 * Orders severities from None to Fatal; SmartGridError sorts by subtracting these numbers.
 */
using System;

namespace Torritix.Toad.SmartGrid.Model
{
	[Serializable]
	public enum SmartGridSeverity {
		None = 0,
		Info = 1,
		Normal = 2,
		Warning = 3,
		Error = 4,
		Fatal = 5
	}
}
