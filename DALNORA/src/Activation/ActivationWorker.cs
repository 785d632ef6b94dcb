using System;
using System.ComponentModel;

using AllaRia.Activation;
using AllaRia.Core;

namespace DALNORA.Activation
{
	public class ActivationWorkerParams
	{
		public ActivationRequestMessage Request;
		public ClientActivation Activator;
		
		public ActivationWorkerParams(ClientActivation activator, ActivationRequestMessage request)
		{
			Activator = activator;
			Request = request;
		}
	}
	
	public class ActivationWorkerResult
	{
		public bool Success;
		public ActivationResponseMessage Response;
		public Exception Error;
		
		public ActivationWorkerResult()
		{
		}
	}
	
	public class ActivationWorker : BaseWorker<ActivationWorkerParams>
	{
		/// <summary>
		/// e.Result is always set in finally, so the completion side always receives an
		/// ActivationWorkerResult. On an exception Success stays false and Error holds the
		/// exception. Response may be set even when Success is false.
		/// </summary>
		public override void OnDoWork(object sender, DoWorkEventArgs e)
		{
			ActivationWorkerResult ret = new ActivationWorkerResult();
			
			try
			{
				ret.Response = this.ExecParams.Activator.OnMakeActivationRequest(this.ExecParams.Request, true);
				ret.Success = this.ExecParams.Activator.OnHandleActivationResponse(ret.Response, true);
			}
			catch (Exception err)
			{
				ret.Error = err;
			}
			finally
			{
				e.Result = ret;
			}
		}
	}
}
