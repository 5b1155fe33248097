/*
 * Holds one page of ranking data: paging cursor and limit, the entries, the ranking description,
 * the self_order entry and the total count.
 */
using UnityEngine;

public class GetRankingDto
{
    public int cursor;
    public int limit;
    public OrderDto[] orders;
    public RankingDescriptionDto ranking;
    public OrderDto self_order;
    public int total_results;
    public GetRankingDto()
    {
    }
}
