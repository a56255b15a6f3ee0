/*
 * An empty Unity property attribute that can tag serialized fields.
 */
using UnityEngine;

namespace CalsaLio.Config
{
    public class ConfigIDAttribute : PropertyAttribute
    {
    }
}
