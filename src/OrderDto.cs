/*
 * Holds one ranking entry: display and numeric score, rank, name, icon, uid, row and an integer
 * is_self.
 */
using UnityEngine;

public class OrderDto
{
    public string display_score;
    public string icon;
    public int is_self;
    public string name;
    public int rank;
    public int score;
    public string uid;
    public int row;

    public OrderDto()
    {
    }
}
