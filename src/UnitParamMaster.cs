/*
 * Holds a fixed table of per-unit parameter records keyed by unit ID and hands them out through
 * GetParam, which falls back to the ZERO record for any ID not in the table. The table covers
 * ZERO, DOLL and RANDOM as well as the nineteen combat units listed in UnitSelectMaster. Records
 * are built once by the static initializer, and each call for a given ID reads the same table
 * entry. For the combat units, the pair of numbers after the sixth argument spans 60 to 160 for
 * the first value and 8 to 16 for the second.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

/// <summary>
/// Conventions that hold for every entry: the first argument repeats the dictionary key, the sixth
/// argument runs from 0 to 21 in table order, and the last is a FieldId. For the combat units the
/// seven small integers each lie from 1 to 5, and in every entry the first of the seven equals the
/// last; RANDOM's seven are all zero and DOLL's include -3. For each of the nine pairs in
/// UnitLockMaster, the mapped-to unit's fifth argument names the key unit; e.g. KNIGHT's is
/// LUCIFER, and LUCIFER maps to KNIGHT.
/// </summary>
public class UnitParamMaster
{
    //ユニットパラメータ
    private static readonly Dictionary<UnitId.ID, UnitParamData> PARAM_MAP =
        new Dictionary<UnitId.ID, UnitParamData>{
            { UnitId.ID.ZERO, new UnitParamData
                (UnitId.ID.ZERO,
                "Zero",
                "ZERO",
                "ｰ",
                UnitId.ID.ZERO,
                0,
                100,8,
                1,1,2,1,1,1,1,
                FieldId.ID.PLAIN
                )},
            { UnitId.ID.DOLL, new UnitParamData
                (UnitId.ID.DOLL,
                "Doll",
                "KING",
                "ｷﾝｸﾞ",
                UnitId.ID.ZERO,
                1,
                160,0,
                1,-3,5,1,1,1,1,
                FieldId.ID.PLAIN
                )},
            { UnitId.ID.RANDOM, new UnitParamData
                (UnitId.ID.RANDOM,
                "Random",
                "RANDOM",
                "ﾗﾝﾀﾞﾑ",
                UnitId.ID.ZERO,
                2,
                60,6,
                0,0,0,0,0,0,0,
                FieldId.ID.PLAIN
                )},

            { UnitId.ID.KNIGHT, new UnitParamData
                (UnitId.ID.KNIGHT,
                "Knight",
                "KNIGHT",
                "ﾅｲﾄ",
                UnitId.ID.LUCIFER,
                3,
                130,13,
                2,3,3,2,1,3,2,
                FieldId.ID.PLAIN
                )},
            { UnitId.ID.DRAGOON, new UnitParamData
                (UnitId.ID.DRAGOON,
                "Dragoon",
                "DRAGOON",
                "ﾄﾞﾗｸﾞｰﾝ",
                UnitId.ID.SKULLKNIGHT,
                4,
                100,12,
                4,3,2,2,2,3,4,
                FieldId.ID.PLAIN
                )},
            { UnitId.ID.MONK, new UnitParamData
                (UnitId.ID.MONK,
                "Monk",
                "MONK",
                "ﾓﾝｸ",
                UnitId.ID.SLIMEKING,
                5,
                160,12,
                3,3,5,1,1,3,3
                ,FieldId.ID.HAUNTED
                )},
            { UnitId.ID.HUNTER, new UnitParamData
                (UnitId.ID.HUNTER,
                "Hunter",
                "HUNTER",
                "ﾊﾝﾀｰ",
                UnitId.ID.MACHINIST,
                6,
                100,10,
                3,2,2,5,4,1,3,
                FieldId.ID.RIVERSIDE
                )},
            { UnitId.ID.LUCIFER, new UnitParamData
                (UnitId.ID.LUCIFER,
                "Lucifer",
                "LUCIFER",
                "ﾙｼﾌｧｰ",
                UnitId.ID.KNIGHT,
                7,
                100,8,
                3,2,2,4,5,1,3,
                FieldId.ID.TUNNEL
                )},
            { UnitId.ID.SLIMEKING, new UnitParamData
                (UnitId.ID.SLIMEKING,
                "Slimeking",
                "SLIMEKING",
                "ｽﾗｲﾑｷﾝｸﾞ",
                UnitId.ID.PIRATES,
                8,
                140,12,
                2,3,4,1,2,2,2,
                FieldId.ID.WATERWAY
                )},
            { UnitId.ID.WARRIOR, new UnitParamData
                (UnitId.ID.WARRIOR,
                "Warrior",
                "WARRIOR",
                "ｳｫｰﾘｱｰ",
                UnitId.ID.GUNMAN,
                9,
                140,14,
                1,4,4,2,1,2,1,
                FieldId.ID.CAVE
                )},
            { UnitId.ID.SKULLKNIGHT, new UnitParamData
                (UnitId.ID.SKULLKNIGHT,
                "Skullknight",
                "SKULLKNIGHT",
                "ｽｶﾙﾅｲﾄ",
                UnitId.ID.CATWOMAN,
                10,
                140,12,
                1,3,4,3,3,1,1,
                FieldId.ID.TUNNEL
                )},
            { UnitId.ID.MACHINIST, new UnitParamData
                (UnitId.ID.MACHINIST,
                "Machinist",
                "MACHINIST",
                "ﾏｼｰﾅﾘｰ",
                UnitId.ID.BIRDMAN,
                11,
                80,10,
                1,2,1,4,3,4,1,
                FieldId.ID.FACTORY
                )},
            { UnitId.ID.PIRATES, new UnitParamData
                (UnitId.ID.PIRATES,
                "Pirates",
                "PIRATE",
                "ﾊﾟｲﾚｰﾂ",
                UnitId.ID.CACTUSBALL,
                12,
                100,10,
                2,2,2,4,4,1,2,
                FieldId.ID.BEACH
                )},
            { UnitId.ID.ANGEL, new UnitParamData
                (UnitId.ID.ANGEL,
                "Angel",
                "ANGEL",
                "ｴﾝｼﾞｪﾙ",
                UnitId.ID.DEATH,
                13,
                100,10,
                4,2,2,5,3,2,4,
                FieldId.ID.HILL
                )},
            { UnitId.ID.CATWOMAN, new UnitParamData
                (UnitId.ID.CATWOMAN,
                "Catwoman",
                "CATWOMAN",
                "ﾆｬﾝｺ",
                UnitId.ID.PRINCESS,
                14,
                80,12,
                3,3,1,2,1,5,3,
                FieldId.ID.RIVERSIDE
                )},
            { UnitId.ID.PRINCESS, new UnitParamData
                (UnitId.ID.PRINCESS,
                "Princess",
                "PRINCESS",
                "ﾌﾟﾘﾝｾｽ",
                UnitId.ID.HUNTER,
                15,
                100,8,
                3,1,2,2,5,2,3,
                FieldId.ID.HILL
                )},
            { UnitId.ID.SWORDSMAN, new UnitParamData
                (UnitId.ID.SWORDSMAN,
                "Swordsman",
                "SWORDSMAN",
                "ｹﾝｺﾞｳ",
                UnitId.ID.ANGEL,
                16,
                100,12,
                2,3,2,2,3,3,2,
                FieldId.ID.HAUNTED
                )},
            { UnitId.ID.BIRDMAN, new UnitParamData
                (UnitId.ID.BIRDMAN,
                "Birdman",
                "BIRDMAN",
                "ﾊﾞｰﾄﾞﾏﾝ",
                UnitId.ID.BATTLECRAB,
                17,
                120,10,
                5,2,3,1,2,4,5,
                FieldId.ID.HILL
                )},
            { UnitId.ID.BATTLECRAB, new UnitParamData
                (UnitId.ID.BATTLECRAB,
                "Battlecrab",
                "BATTLECRAB",
                "ﾊﾞﾄﾙｸﾗﾌﾞ",
                UnitId.ID.DRAGOON,
                18,
                160,12,
                1,3,5,3,4,1,1,
                FieldId.ID.BEACH
                )},
            { UnitId.ID.CACTUSBALL, new UnitParamData
                (UnitId.ID.CACTUSBALL,
                "Cactusball",
                "CACTUSBALL",
                "ｻﾎﾞﾃﾝﾎﾞｰﾙ",
                UnitId.ID.MONK,
                19,
                120,12,
                1,3,3,1,3,4,1,
                FieldId.ID.BEACH
                )},
            { UnitId.ID.DEATH, new UnitParamData
                (UnitId.ID.DEATH,
                "Death",
                "DEATH",
                "ﾃﾞｽ",
                UnitId.ID.WARRIOR,
                20,
                80,16,
                2,5,1,2,4,5,2,
                FieldId.ID.TUNNEL
                )},
            { UnitId.ID.GUNMAN, new UnitParamData
                (UnitId.ID.GUNMAN,
                "Gunman",
                "GUNMAN",
                "ｶﾞﾝﾏﾝ",
                UnitId.ID.SWORDSMAN,
                21,
                100,10,
                1,2,2,4,3,3,1,
                FieldId.ID.PLAIN
                )},
        };

    //----------------------------------------
    //ユニットデータ取得
    //----------------------------------------
    public static UnitParamData GetParam(UnitId.ID id) {
        // Checking first keeps an unknown ID from throwing KeyNotFoundException at the indexer.
        if(PARAM_MAP.ContainsKey(id)) {
            return PARAM_MAP[id];
        }
        // Unknown IDs, such as UnitId.ID.NUM, get the ZERO record, so this line depends on ZERO
        // staying in the table.
        return PARAM_MAP[UnitId.ID.ZERO];
    }
}
