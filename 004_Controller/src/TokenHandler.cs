/// <summary>
/// Unwraps a TokenResponse, stores its Token, and reports SuccessStatus.
/// </summary>
public class TokenHandler2 : ResponseHandler {

    public TokenData Token { get; private set; }

    internal override void HandleResponse(ResponseHeader header, TokenResponse response) {
        Token = response.Token;
        UpdateStatus(SuccessStatus);
    }
}
