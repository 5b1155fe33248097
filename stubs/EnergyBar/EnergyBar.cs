// Stand-in for the Energy Bar Toolkit gauge: plain values, no drawing.
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
    public int valueCurrent = 50;
    public int valueMax = 100;
}
