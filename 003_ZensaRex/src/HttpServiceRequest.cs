using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// A request to one of the game's servers (the game server unless another base URL is given). The
/// response's JSON is read as T and handed to SuccessCallback; a server that can't be reached, an
/// error status or a body that isn't a T goes to FailureCallback. The fake data answers instead of
/// the server when UseFakeDataForThisRequestOnly is set.
/// </summary>
public class HttpServiceRequest<T>
{
	static readonly HttpClient _client = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

	readonly string _url;
	readonly HttpMethod _method;

	public Dictionary<string, string> Headers { get; set; }
	public Action<T> SuccessCallback { get; set; }
	public Action<ServiceReturnError> FailureCallback { get; set; }
	public object FakeResponseDataObject { get; set; }
	public bool UseFakeDataForThisRequestOnly { get; set; }
	public bool SkipSignatureVerificationForThisRequest { get; set; }
	public int TimeoutMillis { get; set; }
	public object DataObject { get; set; }
	public string DataString { get; set; }

	public HttpServiceRequest(string zPath, HttpMethod zMethod) : this(GameConfig.GameServerURL, zPath, zMethod)
	{
	}

	public HttpServiceRequest(string zBaseUrl, string zPath, HttpMethod zMethod)
	{
		_url = zBaseUrl.TrimEnd('/') + zPath;
		_method = zMethod;
		TimeoutMillis = 10000;
	}

	/// <summary>
	/// Sends the request found in the request object's RequestConfig attribute, with the object as
	/// its body.
	/// </summary>
	public HttpServiceRequest(IRequestDTO zRequest) : this(Config(zRequest).Route, Config(zRequest).Method)
	{
		DataObject = zRequest;
	}

	static RequestConfigAttribute Config(IRequestDTO zRequest)
	{
		return (RequestConfigAttribute)Attribute.GetCustomAttribute(zRequest.GetType(), typeof(RequestConfigAttribute));
	}

	public void Request()
	{
		if (UseFakeDataForThisRequestOnly)
		{
			Succeed(FakeResponse());
			return;
		}

		string body;
		ServiceReturnError? error = Send(out body);
		if (error.HasValue)
		{
			Fail(error.Value);
			return;
		}

		T response;
		if (!TryParse(body, out response))
		{
			Debug.LogError("HttpServiceRequest: unreadable response from " + _url + ": " + body);
			Fail(ServiceReturnError.Other);
			return;
		}
		Succeed(response);
	}

	ServiceReturnError? Send(out string zBody)
	{
		zBody = null;
		HttpRequestMessage message = new HttpRequestMessage(new System.Net.Http.HttpMethod(_method.ToString()), _url);
		if (Headers != null)
		{
			foreach (KeyValuePair<string, string> header in Headers)
			{
				if (header.Value != null)
				{
					message.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
			}
		}

		string data = DataString;
		if (data == null && DataObject != null)
		{
			StringBuilder json = new StringBuilder();
			new JsonWriter(json, new JsonWriterSettings()).Write(DataObject);
			data = json.ToString();
		}
		if (data != null && _method != HttpMethod.GET)
		{
			message.Content = new StringContent(data, Encoding.UTF8, "application/json");
		}

		try
		{
			using (var timeout = new System.Threading.CancellationTokenSource(TimeoutMillis))
			using (HttpResponseMessage response = _client.Send(message, timeout.Token))
			{
				zBody = response.Content.ReadAsStringAsync().Result;
				return ErrorFor(response.StatusCode);
			}
		}
		catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException)
		{
			Debug.Log("HttpServiceRequest: " + _url + " not reached: " + e.Message);
			return ServiceReturnError.ServerNotFound;
		}
	}

	static ServiceReturnError? ErrorFor(HttpStatusCode zStatus)
	{
		int status = (int)zStatus;
		if (status >= 200 && status < 300)
		{
			return null;
		}
		switch (zStatus)
		{
			case HttpStatusCode.NotModified: return ServiceReturnError.NotModified;
			case HttpStatusCode.Conflict: return ServiceReturnError.Conflict;
			case HttpStatusCode.Unauthorized:
			case HttpStatusCode.Forbidden: return ServiceReturnError.SecurityError;
		}
		return status >= 500 ? ServiceReturnError.ServerError : ServiceReturnError.Other;
	}

	protected virtual T FakeResponse()
	{
		return (T)FakeResponseDataObject;
	}

	protected virtual bool TryParse(string zBody, out T zResponse)
	{
		object read = new JsonReader(zBody, new JsonReaderSettings()).Deserialize(typeof(T));
		zResponse = read is T ? (T)read : default(T);
		return read is T;
	}

	void Succeed(T zResponse)
	{
		if (SuccessCallback != null)
		{
			SuccessCallback(zResponse);
		}
	}

	void Fail(ServiceReturnError zError)
	{
		if (FailureCallback != null)
		{
			FailureCallback(zError);
		}
	}
}

/// <summary>
/// A request whose response is taken as plain text.
/// </summary>
public class SimpleStringHttpServiceRequest : HttpServiceRequest<string>
{
	public string FakeResponseDataString { get; set; }

	public SimpleStringHttpServiceRequest(string zPath, HttpMethod zMethod) : base(zPath, zMethod)
	{
	}

	public SimpleStringHttpServiceRequest(string zBaseUrl, string zPath, HttpMethod zMethod) : base(zBaseUrl, zPath, zMethod)
	{
	}

	protected override string FakeResponse()
	{
		return FakeResponseDataString ?? (string)FakeResponseDataObject;
	}

	protected override bool TryParse(string zBody, out string zResponse)
	{
		zResponse = zBody;
		return true;
	}
}

/// <summary>
/// A request whose response body is not read: success is the server's acceptance.
/// </summary>
public class HttpServiceRequest : SimpleStringHttpServiceRequest
{
	public HttpServiceRequest(string zPath, HttpMethod zMethod) : base(zPath, zMethod)
	{
	}

	public new Action SuccessCallback
	{
		set { base.SuccessCallback = body => value(); }
	}
}
