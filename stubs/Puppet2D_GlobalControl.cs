// Stand-in for the bone-rig plug-in's control behaviour: nothing of its own, only switched off.
using UnityEngine;

public class Puppet2D_GlobalControl : MonoBehaviour {
}
