/*
 * Answers the IClient calls without any network access: it always reports a connection, and it
 * gives Clock.Now at each call as the last modification time. KeyValueEntry is a plain holder for
 * one key and one value.
 */
using System;

using Oblania.Data;

internal class StubStorageClient : S3ClientBase, IClient
{
    public StubStorageClient() : base(Endpoint.DEV_AT_HOME)
    {

    }

    public bool IsConnected()
    {
        return true;
    }

    public DateTime? GetLastModified()
    {
        return Clock.Now;
    }

    public class KeyValueEntry
    {
        private string key, value;

        public string Key
        {
            get
            {
                return this.key;
            }
            set
            {
                this.key = value;
            }
        }

        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }
    }
}
