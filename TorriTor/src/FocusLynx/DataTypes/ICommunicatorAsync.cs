using TorriTor.Old;

namespace FocusLynx.DataTypes
{
    #region Event Declarations

    /// <summary>
    /// This even fires when we have been sending requests to the focuser and not recieving a response.  
    /// Normally this means something has gone wrong and the connection has been lost. 
    /// The delegate is called from the communicator's queue thread.
    /// </summary>
    public delegate void ConnectionTimeoutHandler();

    #endregion

    /// <summary>
    /// Contract for a communicator that sends focuser commands without blocking and reports lost
    /// responses through ConnectionTimeout, raised from the communicator's queue thread, so
    /// handlers must not assume the caller's thread. TimeoutCounter counts sends that got no reply.
    /// SendString pairs a command with a reset event whose Command names the response that
    /// completes the transaction; SendCmdString takes no such event.
    /// </summary>
    public interface ICommunicatorAsync
    {

        /// <summary>
        /// Fires as a result of a lack of response from the device
        /// </summary>
        event ConnectionTimeoutHandler ConnectionTimeout;

        /// <summary>
        /// Stores the count of the amount of times a command has been sent but no response is received.
        /// </summary>
        int TimeoutCounter { get; set; }

        /// <summary>
        /// Creates and determines whether or not to set up an error handler.
        /// </summary>
        void CreateAndConnect();

        /// <summary>
        /// Connects asynchronous version of the communicator to the device
        /// </summary>
        bool IsConnected { get; }

        /// <summary>
        /// Disconnects the connection to the focuser.
        /// </summary>
        void DisconnectAndNullify();

        /// <summary>
        /// Sends a string to the focuser. 
        /// </summary>
        /// <param name="s">The string the send</param>
        void SendCmdString(string s);

        /// <summary>
        /// Sends a string to the focuser that need to receive a specific response type in order to complete the transaction
        /// </summary>
        /// <param name="command">The command to send to the focuser</param>
        /// <param name="responseEvent">The expected response type</param>
        void SendString(string command, FocuserManualResetEvent responseEvent);

        /// <summary>
        /// Determines whether or not to automatically refresh the device information.
        /// If going serial or ethernet, its determined by whether or not the port was successfully setup by checking the IsConnected property.
        /// If going wifi it only returns true when get network status is returned and not null.
        /// </summary>
        bool AutoRefreshDeviceInfo { get; set; }
    }
}
