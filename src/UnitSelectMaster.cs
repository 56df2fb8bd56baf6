/*
 * Gives the fixed cursor order of selectable units, with nineteen combat units followed by RANDOM,
 * and maps a cursor index to its unit ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitSelectMaster
{
    //カーソル移動順
    private static readonly UnitId.ID[] UNIT_LIST =
        new UnitId.ID[] {
            UnitId.ID.KNIGHT,
            UnitId.ID.SWORDSMAN,
            UnitId.ID.WARRIOR,
            UnitId.ID.CATWOMAN,
            UnitId.ID.DRAGOON,
            UnitId.ID.BIRDMAN,
            UnitId.ID.HUNTER,
            UnitId.ID.ANGEL,
            UnitId.ID.MONK,
            UnitId.ID.PIRATES,
            UnitId.ID.GUNMAN,
            UnitId.ID.PRINCESS,
            UnitId.ID.SKULLKNIGHT,
            UnitId.ID.BATTLECRAB,
            UnitId.ID.MACHINIST,
            UnitId.ID.DEATH,
            UnitId.ID.SLIMEKING,
            UnitId.ID.CACTUSBALL,
            UnitId.ID.LUCIFER,
            UnitId.ID.RANDOM,
        };

    //----------------------------------------
    //登場ユニット数
    //----------------------------------------
    public static int GetUnitNum() {
        return UNIT_LIST.Length;
    }

    //----------------------------------------
    //登場ユニットID
    //----------------------------------------
    public static UnitId.ID GetUnitId(int index) {
        // Out-of-range indexes fall back to KNIGHT instead of throwing; e.g. index 20 (one past
        // RANDOM) and -1 both give KNIGHT. Valid indexes run from 0 to GetUnitNum() - 1, which is
        // 19, so ZERO and DOLL are never returned.
        if (index < 0 || UNIT_LIST.Length <= index) {
            return UnitId.ID.KNIGHT;
        }
        return UNIT_LIST[index];
    }
}
