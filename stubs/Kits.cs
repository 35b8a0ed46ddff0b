// Stand-ins for two outside kits: the first-person kit's controllers, which the game only switches
// off and on, and the sniper kit's settings type, which nothing reads. They are empty.
using UnityEngine;

public class FPSInputControllerMobile : MonoBehaviour {
}

public class FPSController : MonoBehaviour {
}

public class AS_Environment {
}
