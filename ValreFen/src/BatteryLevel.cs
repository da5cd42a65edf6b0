/*
 * Grades battery charge in four int steps, from good at 0 to dead at 3.
 */
namespace ValreFen {
public enum BatteryLevel : int {
    pfBatteryLevelGood = 0,
    pfBatteryLevelLow = 1,
    pfBatteryLevelCritical = 2,
    pfBatteryLevelDead = 3,
}
}
