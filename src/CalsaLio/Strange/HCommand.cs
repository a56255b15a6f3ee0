/*
 * Common base for commands; the attribute tells JetBrains tools that subclasses are instantiated
 * implicitly.
 */
using JetBrains.Annotations;
using strange.extensions.command.impl;

namespace CalsaLio.Strange
{
    [UsedImplicitly(ImplicitUseKindFlags.InstantiatedNoFixedConstructorSignature)]
    public class HCommand : Command
    {
    }
}
