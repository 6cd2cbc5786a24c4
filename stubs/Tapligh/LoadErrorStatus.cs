// Stand-in for the Tapligh ad SDK's LoadErrorStatus: why OnLoadErrorListener reports a failed load.
public enum LoadErrorStatus
{
    BAD_TOKEN_USED
}
