/*
 * Hit type kinds, auto-numbered from DET_NORMAL at zero through DET_EN0009FIRE at six.
 */
using UnityEngine;

public enum eHitType
    {
        DET_NORMAL,
        DET_CH1,
        DET_CH2,
        DET_CH3,
        DET_CH4,
        DET_EN,
        DET_EN0009FIRE,
    }
