/*
 * Two test codes: CloseSocket is 0 and DelayMsgProcessing is 1.
 */
namespace DRASANEX.Sims4.Network.Consts
{
    public enum CassandraTestCode
    {
        CloseSocket,
        DelayMsgProcessing,
    }
}
