// Stand-in for the Firebase SDK: only the app and its dependency check that the scripts call.
// Nothing is sent anywhere; the check finds every dependency available.
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus { Available }

    public class FirebaseApp
    {
        private static FirebaseApp instance;

        public static FirebaseApp DefaultInstance => instance ?? (instance = new FirebaseApp());

        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }
}
