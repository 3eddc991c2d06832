/*
 * Four ordered rank levels from none to top, serializable for the inspector.
 */
using UnityEngine;

[System.Serializable]
public enum RankingStatus
{
    RANK_NOTHING,
    RANK_LOW,
    RANK_MIDDLE,
    RANK_TOP,
}
