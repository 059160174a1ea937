/*
 * Attribute that tags a connector class with a name string, set once through the constructor and
 * read back through Name.
 */
namespace CydeTec.ConnectorsFramework
{
    /// <summary>
    /// Only one name per class is allowed, and it is not inherited, so every concrete connector
    /// class must carry its own attribute.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class ConnectorNameAttribute : System.Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectorNameAttribute"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public ConnectorNameAttribute(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; private set; }
    }
}
