namespace ElneRex
{
	/// <summary>
	/// The rules that cRateMeManager asks before prompting for a rating. A concrete rule component
	/// sits on the manager's object; SetupRules runs once each start, before any Pass check.
	/// </summary>
	public abstract class cRateMeRules : UnityEngine.MonoBehaviour
	{
		public abstract void SetupRules();

		// Called when the bundle version differs from the one last asked in, before the new
		// version check.
		public abstract void OnVersionUpgraded();

		// Never asked before.
		public abstract bool PassRulesForFirstRequest();

		// Asked before, in an older version.
		public abstract bool PassRulesForNewVersionRequest();

		// Asked before, in this version.
		public abstract bool PassRulesForReRequest();
	}
}
