// Unit and Wizard say `using DD;`, DDMissionImplamentation says `using DayD.LocalizationSystem;`;
// neither namespace holds anything the code uses, but a using needs the namespace to exist.
namespace DD
{
	internal static class DDNamespace
	{
	}
}

namespace DayD.LocalizationSystem
{
	internal static class LocalizationSystemNamespace
	{
	}
}
