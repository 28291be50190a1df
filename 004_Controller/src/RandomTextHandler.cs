/*
 * Fills the text handler with eight random bytes at construction and on each GenerateText call.
 * The bytes are decoded as ASCII, so any byte above 127 becomes a question mark.
 */
using System;
using System.Text;

public class RandomTextHandler : TextHandler {
    public RandomTextHandler() {
        GenerateText();
    }

    public void GenerateText() {
        var keyBytes = new byte[8];
        random.NextBytes(keyBytes);
        Payload = new TextResponse(keyBytes);
        Text = Encoding.ASCII.GetString(Payload.Bytes);
    }

    private static Random random = new Random();
}
