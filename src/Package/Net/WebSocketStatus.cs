/*
 * Holds a numeric state code and a JSON payload for a WebSocket status.
 */
using Newtonsoft.Json.Linq;

namespace BrileTia.Package.Net {
    public class WebSocketStatus {
        public int State {
            get;
            set;
        }
        public JToken Message {
            get;
            set;
        }
    }
}
