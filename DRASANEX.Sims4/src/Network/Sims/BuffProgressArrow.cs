
/*
 * Progress arrow codes for a buff: 0 shows none, 1 up, 2 down.
 */
namespace DRASANEX.Sims4.Network.Sims
{
	public enum BuffProgressArrow
	{
        None = 0,
		Up = 1,
		Down = 2
	}
}
