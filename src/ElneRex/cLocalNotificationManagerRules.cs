namespace ElneRex
{
	/// <summary>
	/// Rule sets are MonoBehaviours so a concrete rule component can sit on a scene object;
	/// SetupRules runs before either Pass check.
	/// </summary>
	public abstract class cLocalNotificationManagerRules : UnityEngine.MonoBehaviour
	{
		// Called by the Settings object.
		public abstract void SetupRules();

		// Called by the manager.
		public abstract bool PassRulesForFirstRequest();

		// Called by the manager
		public abstract bool PassRulesForReRequest();
	}
}
