/*
 * Carries out a deployed card's function from a key frame action. Single, army and building cards
 * become spawn events, spell cards create a spell object, and other card types do nothing. The
 * action supplies the owner UID, position and card level.
 */
using UnityEngine;

public class CardFuncHelper
{
    public enum FuncTargetType
    { 
        FTT_BORN = 1,
        FTT_SPELL = 2,
    }

    public static void ProcessFunc(int iCardType, Fix64 fDeployTime, int iFunc, Protocol.ST_KeyFrameAction_PB vAction)
    {
        switch ((GameControllerHelper.CardFuncType)iCardType)
        {
            case GameControllerHelper.CardFuncType.CFT_SINGLE:
            case GameControllerHelper.CardFuncType.CFT_ARMY:
            case GameControllerHelper.CardFuncType.CFT_BUILDING:
                BornChar(iFunc, fDeployTime, vAction);
                break;
            case GameControllerHelper.CardFuncType.CFT_SPELL:
                Spell(iFunc, vAction);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Hands the spawn to SpawnManager with the deploy time instead of creating the character here.
    /// </summary>
    private static void BornChar(int iFunc, Fix64 fDeployTime, Protocol.ST_KeyFrameAction_PB vAction)
    {
        SpawnManager.Instance.RegisterSpawnEvent(iFunc, fDeployTime, vAction.UID, vAction.Position, vAction.CardLevel);
    }

    /// <summary>
    /// The spell starts at its side's conjurer NPC, raised by the conjurer's current height, and
    /// faces the conjurer's forward direction. Its target is the action position.
    /// </summary>
    private static void Spell(int iFunc, Protocol.ST_KeyFrameAction_PB vAction)
    {
        Vector3d vTargetPos = ToolKitBaseHelper.ConvertCoordinateFromVec3Int(vAction.Position);

        int iSide = (int)GameControllerHelper.FindLogicSideByUID(vAction.UID);

        ConfigSpellFunc.DataEntry mb_ConfigSpellFunc = ToolKitBaseDBManager.Instance.ConfigInfoSpellFunc.GetEntryPtr(iFunc);

        // The spell is created from the config entry's id rather than from iFunc directly.
        SpellObjectBase vSpell = SpellManager.Instance.CreateSpell(mb_ConfigSpellFunc.mb_iID, iSide, vAction.CardLevel);

        ActiveObjectNPC pConjurer = NPCManager.Instance.FindByCharType(SpellHelper.NPCType.NT_CONJURER, iSide);
		vSpell.CurrentLocation = new Vector3d( pConjurer.mb_vTransControl.CurrentLocation.x, pConjurer.mb_vTransControl.CurrentLocation.y+pConjurer.CurrentHeight, pConjurer.mb_vTransControl.CurrentLocation.z);
        vSpell.TargetLocation = vTargetPos;
        vSpell.Forward = pConjurer.Forward;
    }
}
