/*
 * Kinds of vibration passed to CustomVibration.Do.
 */
public enum EVibrationType
{
    VibrateLightLong_Cancelled,
    VibrateSuperLight_Peek,
}
