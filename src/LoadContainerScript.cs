/*
 * Holds only a static un_load flag, shared by every instance.
 */
using UnityEngine;

public class LoadContainerScript : MonoBehaviour
{
    public static bool un_load;
}
