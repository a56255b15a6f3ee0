/*
 * An empty MonoBehaviour that adds no behaviour to its object.
 */
using UnityEngine;

namespace Planes.Development
{
    public class DevConsole : MonoBehaviour
    {
    }
}
