/*
 * State kept across activity recreation: the socket client and namespace, the progress percentage
 * and the map location bounds.
 */
using Android.Gms.Maps.Model;
using SocketIOClient;

namespace GallaZa
{
    public class ResultsRuntimeState
    {
        public Client SocketIo { get; set; }
        public IEndPointClient SocketNamespace { get; set; }
        public int Percentage { get; set; }
        public LatLngBounds LocationBounds { get; set; }
    }
}
