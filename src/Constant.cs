/// <summary>
/// Holds shared tuning values: forward speed, jump force, the magnet and double-coin durations, and
/// shop price tables whose index 0 costs nothing, so the first item is free.
/// </summary>
public static class Constant
{
    public static float MOVESPEED = 24;
    public static float JUMPFORCE = 570;

    public static float MAGNETTIME = 5;
    public static float X2COINTIME = 5;

    public static int[] BIKERS_PRICE = new int[] { 0, 3000, 6000, 9000, 12000, 15000, 18000, 21000, 24000, 27000, 30000, 33000, 36000, 39000, 42000, 45000, 48000, 51000, 54000, 57000 };
    public static int[] MOTORS_PRICE = new int[] { 0, 5000, 10000, 15000, 20000, 25000, 30000, 35000, 40000, 45000 };
    public static int[] TRICKS_PRICE = new int[] { 0, 5000, 10000, 15000, 20000, 25000, 30000, 35000, 40000, 45000 };
}
