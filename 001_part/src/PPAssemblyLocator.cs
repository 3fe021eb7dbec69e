using UnityEngine;

//This is a simple dummy class used to find this assembly in other assemblies
public class PPAssemblyLocator : MonoBehaviour {

}
