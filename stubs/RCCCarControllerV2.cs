// Stand-in for the car controller asset: only enabled is used, to freeze and free the car.
using UnityEngine;

public class RCCCarControllerV2 : Behaviour { }
