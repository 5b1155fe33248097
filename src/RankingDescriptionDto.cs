/*
 * Describes a ranking by ID, name, icon and join count.
 */
using UnityEngine;

public class RankingDescriptionDto
{
    public string icon;
    public string id;
    public int join_count;
    public string name;
    public RankingDescriptionDto()
    {
    }
}
