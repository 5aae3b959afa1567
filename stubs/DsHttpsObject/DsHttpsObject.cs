// Stand-in for DsHttpsObject, the studio's backend client (global namespace): it posts a
// function call with a JSON body to the game server registered with setRalvarenService and
// hands the answer to a callback on a later frame, with the request's id. There is no network:
// the server is the in-process DsHttpsObject.Server (Server.cs), which handles a request when it
// is posted. A request that gets no answer (no service registered, a function the server does
// not have, a body that is not JSON) is answered with an empty string, and getError tells why.
using System.Collections.Generic;
using UnityEngine;

public partial class DsHttpsObject
{
    public delegate void ResultCallback(int requestId, string responseJson);

    public class HttpRequestError
    {
        private readonly string message;

        internal HttpRequestError(string message)
        {
            this.message = message;
        }

        public override string ToString()
        {
            return message;
        }
    }

    private static DsHttpsObject instance;

    private string serviceName;
    private int lastRequestId;
    private readonly Dictionary<int, HttpRequestError> errors = new Dictionary<int, HttpRequestError>();

    public static DsHttpsObject Instance
    {
        get
        {
            if (instance == null)
                instance = new DsHttpsObject();
            return instance;
        }
    }

    // There is no network, so the address is not used; the stand-in's server takes every
    // caller of the service whatever its key.
    public void setRalvarenService(string url, string serviceName, string key)
    {
        this.serviceName = serviceName;
    }

    public int post(string funcName, string json, ResultCallback callback)
    {
        int requestId = ++lastRequestId;
        string answer;
        string error;
        if (serviceName == null)
        {
            answer = null;
            error = "no service registered for " + funcName;
        }
        else
            answer = Server.Handle(funcName, json, out error);
        if (answer == null)
            errors[requestId] = new HttpRequestError(funcName + ": " + error);
        Engine.Defer(() => callback(requestId, answer ?? string.Empty));
        return requestId;
    }

    // A device restart ends the client's process; the server keeps what it stored.
    internal static void Restart()
    {
        instance = null;
    }

    public HttpRequestError getError(int requestId)
    {
        HttpRequestError error;
        errors.TryGetValue(requestId, out error);
        return error;
    }
}
