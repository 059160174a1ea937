using System;
using System.Data;

namespace CydeTec.Model.Data
{
    /// <summary>
    /// Names a database command and the action that prepares it before execution.
    /// </summary>
    public interface ICommandProvider
    {
        /// <summary>
        /// Gets the name of the command.
        /// </summary>
        /// <value>
        /// The name of the command.
        /// </value>
        string CommandName { get; }

        /// <summary>
        /// Gets the init command.
        /// </summary>
        /// <value>
        /// Initialises a command, passing through application, read costs etc.
        /// </value>
        Action<IDbCommand> InitCommand { get; }
    }
}
