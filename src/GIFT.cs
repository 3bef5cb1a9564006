/// <summary>
/// Declaration order gives ad 0, challenge 1 and free 2 (the int a button passes to
/// UI.Evt_ShowGiftPanel). normal_gift is the same value as free: the timed free gift under the
/// name UI uses.
/// </summary>
public enum GIFT
{
	ad,
	challenge,
	free,
	normal_gift = free
}
