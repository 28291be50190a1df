using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using com.oblania.API.Interfaces;

namespace com.oblania.API.Implementation
{
    /// <summary>
    /// Runs a background loop that connects to the notification socket, registers as an observer,
    /// decodes each text message and hands it to the observers; after any failure it waits and
    /// connects again until Stop is called.
    /// </summary>
    class WebSocketNotificationHelper
    {
        private string m_oauthToken;
        private bool m_useV2Observer;
        private IButtonChangeObserver m_buttonChangeObserver;
        private IHubObserver m_hubObserver;
        private IClientWebSocket m_cws;
        bool m_stopped;
        CancellationTokenSource m_cts;
        Task m_task;

        private ILogger m_logger;
        
        /// <summary>
        /// The WebSocket notification URI
        /// </summary>
        Uri m_uri;
        Action<String> m_rawMessageAction;

        /// <summary>
        /// Local-only V1 helper. No hub observer is set here, so only button changes are reported.
        /// </summary>
        public WebSocketNotificationHelper(IHub hub, IButtonChangeObserver observer)
        {
            // Falls back to a default host when the hub has no address; the URI is built by plain
            // concatenation of prefix, host and suffix.
            string hubAddress = StringTable.Get(14151);
            if (!String.IsNullOrEmpty(hub.Address))
            {
                hubAddress = hub.Address;
            }
            m_uri = new Uri(StringTable.Get(14169) + hubAddress + StringTable.Get(14160));
            m_buttonChangeObserver = observer;
            m_logger = DependencyFactory.CreateLogger();
            m_useV2Observer = false; //Default to false, V1 observer
        }
        /// <summary>
        /// V2 helper. The observer serves both as hub observer and button observer. When remote is
        /// true the URI is built from the first user's id and the hub id, with the endpoint
        /// choosing the format.
        /// </summary>
        public WebSocketNotificationHelper(IHub hub, IHubObserver observer, string oauthToken, bool remote, Oblania.Sync.Endpoint endpoint, Action<String> rawMessageReceiver)
        {              
            if (remote)
            {
                // With no users, Guid.Empty is formatted into the URI instead of a user id.
                Guid userId = Guid.Empty;
                if (hub.Users.Any())
                    userId = hub.Users.First().UserId;

                if(endpoint == Oblania.Sync.Endpoint.Full)
                    m_uri = new Uri(string.Format(StringTable.Get(14183), userId, hub.Id));
                else
                    m_uri = new Uri(string.Format(StringTable.Get(14224), userId, hub.Id));
                
            }
            else
            {
                string hubAddress = StringTable.Get(14151);
                if (!String.IsNullOrEmpty(hub.Address))
                {
                    hubAddress = hub.Address;
                }
                m_uri = new Uri(StringTable.Get(14169) + hubAddress + StringTable.Get(14160));
            }
            m_rawMessageAction = rawMessageReceiver;
            m_hubObserver = observer;
            // The same object fills both observer fields, so button and hub events reach one
            // receiver.
            m_buttonChangeObserver = observer;

            m_logger = DependencyFactory.CreateLogger();
            m_oauthToken = oauthToken;
            m_useV2Observer = true;
        }

        /// <summary>
        /// Aggregated receive loop.
        /// 
        /// ReceiveAsync will only receive the size of the buffer passed into it (i.e. 4096).
        /// If the message is larger than this, then EndOfMessage will be false and further calls
        /// to ReceiveAsync are needed; this loop collects the pieces until the end of the message.
        /// </summary>
        async Task<WebSocketAggregateReceiveResult> AggregateReceive(byte[] rxBuf, CancellationToken token)
        {
            //Use Linq to aggregate the result from the ReceiveAsync loop
            var results = new WebSocketAggregateReceiveResult(); //Allocate default data
            // Reads fragments into the shared buffer until EndOfMessage. A 10000-byte message
            // arrives as 4096 + 4096 + 1808 bytes; only res.Count bytes of each read are copied,
            // so stale bytes left from earlier reads are dropped.
            IWebSocketReceiveResult res;
            do
            {
                res = await m_cws.ReceiveAsync(rxBuf, m_cts.Token);
                // The type of the last fragment wins, which matches the first, since fragments of
                // one message share a type.
                results.MessageType = res.MessageType; //Set the type
                results.Data.AddRange(rxBuf.Take(res.Count)); //Add the buffer
            }
            while (!res.EndOfMessage); // Get the rest of the buffers until we have the full message            

            return results; //Return the result
        }

        public void Start()
        {
            // StartNew with an async lambda returns a Task<Task>, so m_task completes at the first
            // await and does not follow the loop's lifetime.
            m_task = Task.Factory.StartNew(async () =>
                {
                    const int kWebSocketBufferSize = 4096; //Size of our receive buffer
                    var rxBuf = new byte[kWebSocketBufferSize];
                    while (!m_stopped)
                    {//Until we are told to stop, let's open a socket to the service
                        try
                        {
                            //Otherwise, let's wait 10 seconds and then re-connect                    
                            do
                            {
                                // On the first pass there is no socket yet, so it connects at
                                // once. On later passes the old socket is disposed and the loop
                                // waits 10 seconds before connecting again.
                                if (m_cws == null)
                                {
                                    break; //Do not block the forward progress and close the socket first
                                }

                                IClientWebSocket oldsock = m_cws;
                                // The field is cleared before Dispose so that Stop called
                                // meanwhile does not dispose the same socket a second time.
                                m_cws = null;
                                oldsock.Dispose();
                                await Task.Delay(10000);
                            }
                            while (false);

                            m_logger.Log(StringTable.Get(14280));

                            //Handle the case of on-going finalization of a WebSocket (close delay)
                            m_cws = CreateWebSocketClient();

                            // A new token source for each connection; Stop cancels the current
                            // one, which ends both the receive and the delay waits.
                            m_cts = new CancellationTokenSource();
                            m_cws.CancellationTokenSource = m_cts; //Make it cancellable

                            m_logger.Log(StringTable.Get(14292));

                            await m_cws.ConnectAsync(m_uri, m_cts.Token);

                            //As of this writing, we support both v1 and v2 of the ButtonWatcher service.
                            //Connection requests to v2 require the OAuth token appended to the message. Without
                            //that, connections will fail
                            ObserverMessage msg = new ObserverMessage();
                            // V2 registration carries the UTF-8 token and its byte length, cast to
                            // ushort, so a token longer than 65535 bytes would have its length
                            // truncated.
                            if (m_useV2Observer)
                            { 
                                m_logger.Log(StringTable.Get(14332));
                                msg.Opcode = WebSocketProtocol.WebSocketOpcode.ObserveV2;
                                //Send the OAuth token
                                byte[] byteOAuthToken = Encoding.UTF8.GetBytes(m_oauthToken); //Convert to byte array for transport
                                msg.Payload = new ObserverV2Payload { Token = byteOAuthToken, TokenLength = (ushort)byteOAuthToken.Length, RegistrationType = WebSocketProtocol.WebSocketObserverV2RegType.All };
                            }
                            else
                            {
                                m_logger.Log(StringTable.Get(13831));
                                msg.Opcode = WebSocketProtocol.WebSocketOpcode.ObserveV1;
                                msg.Payload = new ObserverV1Payload(); //Default
                            }
                            m_logger.Log(StringTable.Get(13866));
                            await m_cws.SendAsync(msg.ToBytes(), WebSocketMessageType.Binary, m_cts.Token);

                            //Loop until we are told to stop
                            while (!m_stopped)
                            {
                                m_logger.Log(StringTable.Get(13879));
                                //Begin our recieve loop. Keep as is while the socket is OPEN
                                WebSocketAggregateReceiveResult rxResult = await AggregateReceive(rxBuf, m_cts.Token);
                                m_logger.Log(StringTable.Get(13919));
                                // EndOfMessage is always true on the aggregate result, so this
                                // only checks for a text message.
                                if (rxResult.EndOfMessage && rxResult.MessageType == WebSocketMessageType.Text) //We got a results in as a text response, and the end of message marker
                                {
                                    // Decodes every collected byte; Count equals Data.Count.
                                    string msgText = Encoding.UTF8.GetString(rxResult.Data.ToArray(), 0, rxResult.Count);
                                    //Invoke the callback function if it is not null
                                    if (m_rawMessageAction != null)
                                        m_rawMessageAction(msgText);

                                    try
                                    {
                                        ButtonChangedNotificationData msgObj = null;
                                        // V2 messages are parsed twice: first as the generic
                                        // envelope to read the type, then as the button-specific
                                        // shape.
                                        if (m_useV2Observer)
                                        {
                                            m_logger.Log(StringTable.Get(13926));
                                            var v2obj = Newtonsoft.Json.JsonConvert.DeserializeObject<GenericNotification>(msgText);
                                            if (v2obj.notification_type == StringTable.Get(13956))
                                            {
                                                var v2bcobj = Newtonsoft.Json.JsonConvert.DeserializeObject<ButtonChangeV2NotificationData>(msgText);
                                                msgObj = v2bcobj.contents;
                                            }
                                            else if (v2obj.notification_type == StringTable.Get(13977))
                                            {
                                                m_hubObserver.OnHubConnected(v2obj.time_utc);
                                            }
                                            else if (v2obj.notification_type == StringTable.Get(13998))
                                            {
                                                m_hubObserver.OnHubDisconnected(v2obj.time_utc);
                                            }
                                            else if (v2obj.notification_type == StringTable.Get(13991))
                                            {
                                                var recipient = ScenesUpdateSource.Unknown;
                                                // A missing client_id gives Unknown; a match with
                                                // this client's id gives Self, so a client can spot
                                                // echoes of its own changes.
                                                if (v2obj.client_id != null)
                                                {
                                                    if (v2obj.client_id == ObjectRepository.ClientId.ToString())
                                                        recipient = ScenesUpdateSource.Self;
                                                    else
                                                        recipient = ScenesUpdateSource.Other;
                                                }
                                                // A missing group_ids field becomes an empty array,
                                                // so the observer never gets null.
                                                m_hubObserver.OnScenesUpdated(v2obj.group_ids ?? new Guid[0], recipient);                                                    
                                            }
                                        }
                                        else
                                        {
                                            m_logger.Log(StringTable.Get(14000));
                                            msgObj = Newtonsoft.Json.JsonConvert.DeserializeObject<ButtonChangedNotificationData>(msgText);
                                        }
                                        if (msgObj != null)
                                        {
                                            var recipient = ButtonChangeSource.Unknown;
                                            if (msgObj.client_id != null)
                                            {
                                                if (msgObj.client_id == ObjectRepository.ClientId.ToString())
                                                    recipient = ButtonChangeSource.Self;
                                                else
                                                    recipient = ButtonChangeSource.Other;
                                            }
                                            // The level is cast to ushort, so a negative or
                                            // too-large value wraps.
                                            m_buttonChangeObserver.OnButtonChanged(msgObj.button_id, recipient, (ushort)msgObj.level, msgObj.activated, msgObj.time_utc);
                                        }
                                    }
                                    catch (Exception ex)
                                    {//Possibly an unexpected JSON message, can safely swallow up the error though because we will
                                        //loop back to our recieve loop
                                        m_logger.Log(ex.Message);
                                    }

                                }
                                else if (rxResult.MessageType == WebSocketMessageType.Close)
                                {
                                    //Server has told us it's closing the socket
                                    m_logger.Log(StringTable.Get(14038));
                                }
                                // Waiting on the connection token makes Stop's cancel end this
                                // delay at once.
                                await Task.Delay(1000, m_cts.Token);//Give some breathing room by hanging back in our tight receive loop
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any connect, send or receive failure ends up here, and the outer
                            // loop then reconnects after the delay.
                            m_logger.Log(StringTable.Get(14074), ex.Message);
                        }
                        // Continue to loop if we're not stopped
                    }
                }
            );
        }
        /// <summary>
        /// Sets the flag first so that the loop, woken by the cancel or the dispose, exits and does
        /// not reconnect.
        /// </summary>
        public void Stop()
        {
            m_stopped = true;

            //Signal our run state that we're cancelling
            if (m_cts != null)
            {
                m_cts.Cancel();
            }

            if (m_cws != null)
            {
                //Kill the websocket
                m_cws.Dispose();
            }
        }

        IClientWebSocket CreateWebSocketClient()
        {
            return DependencyFactory.CreateClientWebSocket();
        }
    }

    /// <summary>
    /// A whole message gathered from fragments; it always reports EndOfMessage as true, and Count
    /// follows the collected data.
    /// </summary>
    internal class WebSocketAggregateReceiveResult : IWebSocketReceiveResult
    {
        public WebSocketMessageType MessageType { get; set; }
        public int Count => Data.Count;
        public bool EndOfMessage => true;
        public List<byte> Data = new List<byte>();
    }

    //Base class for V2 notifications
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class GenericNotification
    {
        /// <summary>
        /// OptIn means only the members marked with JsonProperty are read.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("notification_type")]
        public string notification_type { get; set; }
        [Newtonsoft.Json.JsonProperty("time_utc")]
        public DateTime time_utc { get; set; }
        /// <summary>
        /// Null values are ignored so that the property keeps its default.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("group_ids", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Guid[] group_ids { get; set; }
        [Newtonsoft.Json.JsonProperty("client_id", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string client_id { get; set; }
    }

    /// <summary>
    /// Button-change envelope; the button fields sit under contents.
    /// </summary>
    public class ButtonChangeV2NotificationData : GenericNotification
    {
        [Newtonsoft.Json.JsonProperty("contents")]
        public ButtonChangedNotificationData contents { get; set; }
    }

    /// <summary>
    /// The level is an int here, and the consumer narrows it to ushort.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ButtonChangedNotificationData
    {
        [Newtonsoft.Json.JsonProperty("button_id")]
        public Guid button_id { get; set; }
        [Newtonsoft.Json.JsonProperty("client_id")]
        public string client_id { get; set; }
        [Newtonsoft.Json.JsonProperty("level")]
        public int level { get; set; }
        [Newtonsoft.Json.JsonProperty("activated")]
        public bool activated { get; set; }
        [Newtonsoft.Json.JsonProperty("time_utc")]
        public DateTime time_utc { get; set; }
    }
}
