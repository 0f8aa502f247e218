using System;
using System.Collections.Generic;

namespace ElneRex.FFSocial
{
	/// <summary>
	/// Holds the platform's social agent. Work that needs the agent waits in DoAfterAgentIsSet
	/// until the agent sets itself.
	/// </summary>
	public static class cNativeSocial
	{
		private static iNativeSocialAgent ms_Agent = null;

		private static List<Action> ms_AfterAgentIsSet = new List<Action>();

		/// <summary>
		/// The agent sets itself here; the waiting actions run once it is set.
		/// </summary>
		public static iNativeSocialAgent Agent
		{
			get
			{
				return ms_Agent;
			}
			set
			{
				ms_Agent = value;
				if (ms_Agent != null)
				{
					// Taken from the list first, so an action that waits again is kept for later.
					List<Action> Actions = ms_AfterAgentIsSet;
					ms_AfterAgentIsSet = new List<Action>();
					for (int i = 0; i < Actions.Count; ++i)
					{
						Actions[i]();
					}
				}
			}
		}

		/// <summary>
		/// Runs the action now if the agent is set, else as soon as it is.
		/// </summary>
		public static void DoAfterAgentIsSet(Action Action)
		{
			if (ms_Agent != null)
			{
				Action();
			}
			else
			{
				ms_AfterAgentIsSet.Add(Action);
			}
		}
	}
}
