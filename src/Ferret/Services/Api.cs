using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

using Ferret.Services.ErrorReporting;
using Ferret.Services.Extension;
using Ferret.Services.Newsletter;
using Ferret.Services.Status;

namespace Ferret.Services
{
  /// <summary>
  /// Provides access to the vendor's hosted web services,
  /// allowing a client to perform a number of service-related
  /// requests.
  /// </summary>
  [SuppressMessage( "Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors" )]
  public static class Api
  {
    /// <summary>
    /// Upper bound checked by ValidateTag on the application id of every install-based request.
    /// </summary>
    public const int MaximumTagLength = 30;

    #region Trial Extension

    /// <summary>
    /// Notifies the vendor's website of a trial extension request.
    /// </summary>
    /// <param name="RequestData">The requester's information.</param>
    /// <param name="Destination">The endpoint to use when communicating with the web services.</param>
    public static ExtensionResponse ExtendTrial( ExtensionRequest RequestData, EndPoints Destination = null )
    {
      if ( RequestData == null )
        throw new ArgumentNullException( nameof( RequestData ) );

      if ( Destination == null )
        Destination = new EndPoints();

      return CallWebService<ExtensionResponse, ExtensionRequest>( Destination.ExtendTrial, RequestData );
    }

    /// <summary>
    /// Issues an asynchronous trial extension request against the web API.
    /// </summary>
    /// <param name="RequestData">Requester's information.</param>
    /// <param name="Destination">The endpoint to use when communicating with the web services.</param>
    /// <param name="ctStop">Cancellation token for aborting the operation.</param>
    public static async Task<ExtensionResponse> RequestTrialExtensionAsync( ExtensionRequestEx RequestData, CancellationToken ctStop, EndPoints Destination = null )
    {
      if ( RequestData == null )
        throw new ArgumentNullException( nameof( RequestData ) );

      if ( Destination == null )
        Destination = new EndPoints();

      try
      {
        return await CallWebServiceAsync<ExtensionResponse, ExtensionRequestEx>( Destination.RequestTrialExtension, RequestData, ctStop );
      }
      catch ( OperationCanceledException ) // Request cancelled by the user
      {
        return new ExtensionResponse
        {
          Result = ExtensionResponse.ResponseResult.Cancelled,
          Message = @"The extension request was cancelled",
          NewEndDate = DateTimeOffset.MinValue
        };
      }
      catch ( WebException )
      {
        return new ExtensionResponse
        {
          Result = ExtensionResponse.ResponseResult.Error,
          Message = @"Can't reach trial extension server. Are you connected to the internet?"
        };
      }
    }
    #endregion

    /// <summary>
    /// Notifies the vendor's website of the status of the trial period, if any.
    /// </summary>
    /// <param name="Status">The new trial status for this installation.</param>
    /// <param name="Destination">The endpoint to use when communicating with the web services.</param>
    public static void NotifyTrialStatus( TrialStatus Status, EndPoints Destination = null )
    {
      if ( Status == null )
        throw new ArgumentNullException( nameof( Status ) );

      if ( Destination == null )
        Destination = new EndPoints();

      CallWebService<TrialStatus>( Destination.TrialStatus, Status );
    }

    /// <summary>
    /// Sends a watchdog notification to keep the status in good shape.
    /// </summary>
    /// <param name="strWatchdogName">Watchdog name / tag.</param>
    /// <param name="Destination">The endpoint to use when communicating with the web services.</param>
    public static void NotifyWatchdog( string strWatchdogName, EndPoints Destination = null )
    {
      if ( string.IsNullOrEmpty( strWatchdogName ) )
        throw new ArgumentNullException( nameof( strWatchdogName ) );

      if ( Destination == null )
        Destination = new EndPoints();

      CallWebService<string>( Destination.Watchdog, strWatchdogName );
    }

    #region Internal mechanism

    private static TResponse CallWebService<TResponse, TRequest>( Uri uriEndPoint, TRequest DataToSend ) where TResponse : class
    {
      byte[] abyResponse = CallWebService( uriEndPoint, DataToSend );
      return ExtractResponse<TResponse>( abyResponse );
    }

    /// <summary>
    /// Synchronous; a WebException from the server goes straight to the caller.
    /// </summary>
    private static byte[] CallWebService<TRequest>( Uri uriEndPoint, TRequest DataToSend )
    {
      using ( var wcSender = new WebClient() )
      {
        AddHeaders( wcSender );
        return wcSender.UploadData( uriEndPoint, PrepareData( DataToSend ) );
      }
    }

    /// <summary>
    /// Fire-and-forget: the caller's WebClient raises its own completion event, and this method
    /// reads no reply.
    /// </summary>
    private static void CallWebServiceAsync<TRequest>( WebClient wcSender, Uri uriEndPoint, TRequest DataToSend )
    {
      AddHeaders( wcSender );
      wcSender.UploadDataAsync( uriEndPoint, PrepareData( DataToSend ) );
    }

    private static async Task<TResponse> CallWebServiceAsync<TResponse,TRequest>( Uri uriEndPoint, TRequest DataToSend, CancellationToken ctStop )
      where TResponse : class
    {
      using ( var wcSender = new WebClient() )
      {
        try
        {
          // The registration ends with the request, so a token that is cancelled later no longer
          // reaches this client.
          using ( ctStop.Register( wcSender.CancelAsync ) )
            return await CallWebServiceAsync<TResponse, TRequest>( wcSender, uriEndPoint, DataToSend );
        }
        catch ( WebException e ) when ( e.Status == WebExceptionStatus.RequestCanceled )
        {
          throw new OperationCanceledException();
        }
        catch ( AggregateException a ) when ( a.InnerException is WebException webEx )
        {
          if ( webEx.Status == WebExceptionStatus.RequestCanceled ) throw new OperationCanceledException();

          // Unwraps the fault that ContinueWith puts inside an AggregateException so callers see a
          // plain WebException.
          throw webEx;
        }
        catch ( TaskCanceledException ) { throw new OperationCanceledException(); }
        // A cancelled upload reaches the continuation's x.Result as an aggregate of TaskCanceledException.
        catch ( AggregateException a ) when ( a.InnerException is TaskCanceledException ) { throw new OperationCanceledException(); }
      }
    }

    private static Task<TResponse> CallWebServiceAsync<TResponse, TRequest>( WebClient wcSender, Uri uriEndPoint, TRequest DataToSend ) where TResponse : class
    {
      AddHeaders(wcSender);
      return (wcSender.UploadDataTaskAsync(uriEndPoint, PrepareData(DataToSend))
                      .ContinueWith( x => ExtractResponse<TResponse>( x.Result ) ) );
    }

    private static byte[] PrepareData<TRequest>( TRequest DataToSend )
    {
      using ( var msData = new MemoryStream() )
      using ( XmlWriter xmlWriter = XmlWriter.Create( msData ) )
      {
        new DataContractSerializer( typeof( TRequest ) ).WriteObject( xmlWriter, DataToSend );
        // Flush before ToArray, otherwise buffered XML would be missing from the body.
        xmlWriter.Flush();
        return msData.ToArray();
      }
    }

    private static void AddHeaders( WebClient wcSender )
    {
      wcSender.Headers.Add( @"Content-Type", @"application/xml" );
      wcSender.Headers.Add( @"accept", @"application/xml" );
    }

    private static TResponse ExtractResponse<TResponse>( byte[] abyResponse )
      where TResponse : class
    {
      using ( var msData = new MemoryStream( abyResponse, false ) )
      {
        // Throws on XML that does not match the contract; a null result is turned into
        // InvalidDataException.
        var drAnswer = new DataContractSerializer( typeof( TResponse ) ).ReadObject( msData ) as TResponse;
        if ( drAnswer == null ) throw new InvalidDataException( $@"Invalid data was received from the server. Please contact customer support." );
        return drAnswer;
      }
    }
    #endregion

    /// <summary>
    /// To avoid transmitting bogus data to the backend, let's validate inbound tags and reject
    /// those exceeding a reasonable maximum length.
    /// </summary>
    /// <param name="strTag">Tag to validate.</param>
    internal static void ValidateTag( string strTag )
    {
      if ( string.IsNullOrEmpty( strTag ) ) throw new ArgumentNullException( nameof( strTag ) );
      if ( strTag.Length > MaximumTagLength ) throw new ArgumentOutOfRangeException( nameof( strTag ), $@"The tag is too long" );
    }

    /// <summary>
    /// The reply arrives on the caller's WebClient events; this method returns immediately.
    /// </summary>
    public static void ReportErrorAsync( WebClient wcSender, ErrorReportRequest RequestData, EndPoints Destination = null )
    {
      if ( RequestData == null )
        throw new ArgumentNullException( nameof( RequestData ) );

      if ( Destination == null )
        Destination = new EndPoints();

      CallWebServiceAsync( wcSender, Destination.ErrorReport, RequestData );
    }

    public static ErrorReportResponse ReportError( ErrorReportRequest RequestData, EndPoints Destination = null )
    {
      if ( RequestData == null ) throw new ArgumentNullException( nameof( RequestData ) );
      if ( Destination == null ) Destination = new EndPoints();

      return CallWebService<ErrorReportResponse, ErrorReportRequest>( Destination.ErrorReport, RequestData );
    }

    public static ErrorReportResponse2 ReportError( ErrorReportRequest2 RequestData, EndPoints Destination = null )
    {
      if ( RequestData == null ) throw new ArgumentNullException( nameof( RequestData ) );
      if ( Destination == null ) Destination = new EndPoints();

      return CallWebService<ErrorReportResponse2, ErrorReportRequest2>( Destination.ErrorReport2, RequestData );
    }

    public static Task<ErrorReportResponse2> ReportErrorAsync( WebClient wcSender, ErrorReportRequest2 RequestData, EndPoints Destination = null )
    {
      if ( RequestData == null ) throw new ArgumentNullException( nameof( RequestData ) );
      if ( Destination == null ) Destination = new EndPoints();

      return CallWebServiceAsync<ErrorReportResponse2, ErrorReportRequest2>( wcSender, Destination.ErrorReport2, RequestData );
    }

    /// <summary>
    /// Submits a newsletter subscription request.
    /// </summary>
    /// <param name="RequestData">Subscriber's information.</param>
    /// <param name="Destination">The endpoint to use when communicating with the web services.</param>
    public static SubscriptionResponse Subscribe( SubscriptionRequest RequestData, EndPoints Destination = null )
    {
      if ( RequestData == null )
        throw new ArgumentNullException( nameof( RequestData ) );

      if ( Destination == null )
        Destination = new EndPoints();

      return CallWebService<SubscriptionResponse, SubscriptionRequest>( Destination.NewsletterSubscription, RequestData );
    }
  }
}
