/*
 * Supplies notification rules that set nothing up and reject every check, so both the first
 * request and any repeat request fail these rules.
 */
using UnityEngine;

using ElneRex;

public class cLocalNotificationRules_BlockyRaider : cLocalNotificationManagerRules
{

    public override void SetupRules()
    {
    }

    //-------------------------------------------------------------------------------------//

    public override bool PassRulesForFirstRequest()
    {
        return (false);
    }

    //-------------------------------------------------------------------------------------//

    public override bool PassRulesForReRequest()
    {
        return (false);
    }

}
