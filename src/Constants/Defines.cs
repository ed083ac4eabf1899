/*
 * Numbers every tile kind with a code from 1 to 46, split into static tiles and live tiles. The
 * two enums never share a value, and together they use each code from 1 to 46 exactly once. So a
 * code alone tells which enum it belongs to, and a new tile kind needs a value above 46 to stay
 * unique.
 */
namespace DistantGalaxies.Constants
{
    //--------------------------------------
    // STATIC TILES
    //--------------------------------------
    public enum Static
    {
        /// <summary>
        /// Values 4 to 10 run without gaps; 11 to 14 belong to Live waves, so the next Static value
        /// jumps to 15.
        /// </summary>
        oENERGYUPBASIC              = 4,
        oLIFEUP                     = 5,
        oENERGYDOWN                 = 6,
        oENERGYDOWNFIXED            = 7,
        oSCOREUP250                 = 8,
        oSCOREUP500                 = 9,
        oSCOREUP100                 = 10,
        oSPDISTANCEUP               = 15,
        oSPSPEEDUP                  = 16,
        oSPDAMAGEUP                 = 17,
        /// <summary>
        /// 24 fills the single gap between the Live codes 23 and 25.
        /// </summary>
        oENERGYUPPLUS               = 24,
    }

    //--------------------------------
    // LIVE TILES
    //--------------------------------
    public enum Live
    {
        // FLOW
        oBOUNCER_UFO2               = 1,
        oLEFTRIGHT_UFO1             = 2,
        oPAUSE                      = 3,
        oWAVESTATIC                 = 11,
        oWAVEUPDOWN                 = 12,
        oWAVEATTACK                 = 13,
        oWAVEBOSS_UFO4              = 14,
        oUFOLAUNCHER_CARRIER1       = 25,
        oUFOLAUNCHER_CARRIER2       = 32,
        /// <summary>
        /// Members are not listed in value order: this 23 comes after 32 in the list.
        /// </summary>
        oBOUNCERSLOW_BUBBLE         = 23,
        oSLOWFOLLOW_BUBBLE1         = 31,
        oCIRCULAR_UFO8              = 38,
        oCIRCULAR_EXPAND_SPIRAL     = 41,
        oUFOLAUNCHER_MINES_CARRIER1 = 43,

        // ATTACKING
        oCANNON_CANNONRIGHT         = 18,
        oCANNON_CANNONLEFT          = 19,
        oFIREBOUNCER                = 20,
        oFIREBOUNCERLAUNCHERRIGHT   = 21,
        oFIREBOUNCERLAUNCHERLEFT    = 22,
        oTERRESTRIAL_TANK1          = 26,
        oZIGZAG_UFO6                = 27,
        oKAMIKAZE_UFO6              = 28,
        oRANDOMATTACK_BIGSPHERE     = 29,
        oTERRESTRIAL_TANK2          = 30,
        oWAVEBOSS_UFO4_FIRE         = 33,
        oRANDOMINVISIBLE_MINE1      = 35,
        oBOUNCERSCREEN_MINES_UFO2   = 36,
        oZIGZAG_UFO5                = 39,
        oCIRCULARLAUNCHER_BIGJAWS   = 40,
        oATTRACT_ALIEN              = 42,
        oZIGZAGATTACK_HEAD          = 45,

        // TRAPS
        oLEFTRIGHTINVISIBLE_BIGCANNON1  = 34,
        oIMPACTKILL_WALL1               = 37,
        oSKIPPER_EYE                    = 44,
        oSMASHER_SKULL                  = 46,
    }
}
