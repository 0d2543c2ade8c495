/// <summary>
/// Integer constants grouped by name prefix: row values 0 to 4, column values 0 to 7, sixteen
/// GND*_S* values in 0 to 15 where value equals 4 times the GND index plus the S index (GND2_S1 is
/// 9), coin-group values in 23 to 30 and 42 to 43, EP at 31, three colour names at 0 to 2, and
/// SIN_LUT and COS_LUT values in 0 to 7. Being const, they are inlined where used, and several
/// groups reuse the same numbers, so a value alone does not show which group it came from.
/// </summary>
public static class GD {
    public const int DOWN  = 0;
    public const int TOP  = 0;
    public const int SUBT  = 1;
    public const int MID  = 2;
    public const int SUBB  = 3;
    public const int BOT  = 4;
    public const int COL0  = 0;
    public const int COL1  = 1;
    public const int COL2  = 2;
    public const int COL3  = 3;
    public const int COL4  = 4;
    public const int COL5  = 5;
    public const int COL6  = 6;
    public const int COL7  = 7;
    public const int GND0_S0  = 0;
    public const int GND0_S1  = 1;
    public const int GND0_S2  = 2;
    public const int GND0_S3  = 3;
    public const int GND1_S0  = 4;
    public const int GND1_S1  = 5;
    public const int GND1_S2  = 6;
    public const int GND1_S3  = 7;
    public const int GND2_S0  = 8;
    public const int GND2_S1  = 9;
    public const int GND2_S2  = 10;
    public const int GND2_S3  = 11;
    public const int GND3_S0  = 12;
    public const int GND3_S1  = 13;
    public const int GND3_S2  = 14;
    public const int GND3_S3  = 15;
    public const int GND0_COINGRP_LIN  = 23;
    public const int GND0_COINGRP_GIG_GAG  = 24;
    public const int GND1_COINGRP_LIN  = 25;
    public const int GND1_COINGRP_RND  = 26;
    public const int GND2_COINGRP_LIN  = 27;
    public const int GND2_COINGRP_RND  = 28;
    public const int GND3_COINGRP_LIN  = 29;
    public const int GND3_COINGRP_RND  = 30;
    public const int GND4_COINGRP_new1  = 42;
    public const int GND4_COINGRP_new2  = 43;
    public const int EP  = 31;
    public const int FOREST_GREEN  = 0;
    public const int SNOW_WHITE  = 1;
    public const int FIRE_BROWN  = 2;
    public const int SIN_LUT0  = 0;
    public const int SIN_LUT1  = 1;
    public const int SIN_LUT2  = 2;
    public const int COS_LUT0  = 3;
    public const int COS_LUT1  = 4;
    public const int COS_LUT2  = 5;
    public const int SIN_LUT3  = 6;
    public const int COS_LUT3  = 7;
}
