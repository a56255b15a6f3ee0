/*
 * Interface with a single parameterless method, GeneratorAction, for generated objects.
 */
namespace Planes.Generators
{
    public interface IGeneratorObject
    {
        void GeneratorAction();
    }
}
