/*
 * Holds text received as ASCII bytes together with the TextResponse it came in. A TextResponse
 * replaces Payload outright, while a TextPayload only assigns its bytes to the existing Payload,
 * so the constructor's empty Payload keeps that path from hitting null. Both overrides decode with
 * ASCII and then mark the handler successful. SetText changes Text alone and leaves Payload as it
 * was.
 */
using System.Text;

public class TextHandler : ResponseHandler {
    private string text;
    private TextResponse payload;

    public TextHandler() {
        Payload = new TextResponse();
        Text = "";
    }

    public string Text {
        get {
            return text;
        }

        protected set {
            text = value;
        }
    }

    public TextResponse Payload {
        get {
            return payload;
        }

        protected set {
            payload = value;
        }
    }

    internal override void HandleResponse( ResponseHeader header, TextResponse response) {
        Payload = response;
        Text = Encoding.ASCII.GetString( response.Bytes);
        UpdateStatus( HandlerStatus.Success);
    }

    internal override void HandleResponse( ResponseHeader header, TextPayload response) {
        Payload.Bytes = response.Bytes;
        Text = Encoding.ASCII.GetString( response.Bytes);
        UpdateStatus( HandlerStatus.Success);
    }

    public void SetText( string text) {
        Text = text;
    }
}
