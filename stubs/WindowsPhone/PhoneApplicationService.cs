// Stand-in for the phone's Microsoft.Phone.Shell.PhoneApplicationService, for the tests alone:
// the page state that the host keeps in memory while the app runs.
using System.Collections.Generic;

namespace Microsoft.Phone.Shell
{
    public class PhoneApplicationService
    {
        private static readonly PhoneApplicationService current = new PhoneApplicationService();

        private readonly Dictionary<string, object> state = new Dictionary<string, object>();

        public static PhoneApplicationService Current
        {
            get { return current; }
        }

        public IDictionary<string, object> State
        {
            get { return state; }
        }
    }
}
