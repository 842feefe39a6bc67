
/*
 * Operation result codes: 0 is success, 1 a Cassandra error, 2 a GPS error.
 */
namespace DRASANEX.Sims4.Network.Consts
{
    public enum WWCEOpResult
    {
        Success = 0,
        CassandraError = 1,
        GpsError = 2,
    }
}
