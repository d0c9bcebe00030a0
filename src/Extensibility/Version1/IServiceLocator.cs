namespace Valbeto.Evolution.Extensibility.Version1
{
    public interface IServiceLocator
    {
        T Resolve<T>();
    }

    /// <summary>
    /// A part of the program that the service locator loads at start.
    /// </summary>
    public interface IServiceModule
    {
        void Load(IServiceLocator controller);
    }
}
