/// <summary>
/// Gives Battle's waiting-for-consumable-target state constant a name under BattleStates.
/// </summary>
public class BattleStates
{
	public const int TARGET_CONSUMABLE = Battle.WAITING_FOR_CONSUMABLE_TARGET;
}
