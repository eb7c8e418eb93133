/*
 * Checks for and deploys the AI camera view configuration through a data client connection instead
 * of on this machine. The constructor opens a StbUt2DataClient and turns any failure into a
 * StbDisconnectException. DeployBeforeFsConnected does nothing, so all the work happens in
 * DeployAfterFsConnected. That method asks the client whether the camera is already deployed and,
 * if not, asks the client to deploy it. A failure is reported through a warning dialog that can be
 * suppressed, and a success through an informational restart prompt.
 */
using PELRENIX.STB.ClientInterface;
using System;
using PELRENIX.STB.Deployer;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator.Names;
using PELRENIX.STB.Utilities;

namespace PELRENIX.STB.Client
{
	/// <summary>
	/// This class will automatically deploy a STB view.view.cfg file into
	/// the user's SimConnect.cfg file.  This deployment will only occur
	/// if the user has not already deployed such a file.
	/// </summary>
	public class RemoteViewAiDeployer : IStbCameraDeployer
	{
		public RemoteViewAiDeployer()
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)
			{
				TraceLogEx.Write("> RemoteViewAiDeployer.ctor");
			}

			// Because the connection is opened during construction, an unreachable data server
			// makes construction throw, so a constructed instance always holds an opened _client.
			OpenAgent();

			if (TraceLogEx.traceSwitch.TraceVerbose)
			{
				TraceLogEx.Write("< RemoteViewAiDeployer.ctor");
			}
		}

		/// <summary>
		/// This method will perform the view.cfg deployment.
		/// </summary>
		/// <returns>
		/// An enum representing the current status of the deployment.
		/// </returns>
		public CameraDeployment.State DeployBeforeFsConnected()
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)
			{
				TraceLogEx.Write(">< RemoteViewAiDeployer.DeployBeforeFsConnected.");
			}

			// Returns Unknown without contacting the client, leaving the whole check to
			// DeployAfterFsConnected.
			return CameraDeployment.State.Unknown;
		}

		/// <summary>
		/// This method will check if the view_cfg deployment has been
		/// successfull.
		/// </summary>
		/// <returns>
		/// An enum representing the current status of the deployment.
		/// </returns>
		public CameraDeployment.State DeployAfterFsConnected()
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)
			{
                TraceLogEx.Write("> RemoteViewAiDeployer.DeployBeforeFsConnected");
			}

			// An existing deployment returns Deployed at once, with no dialog shown.
			if (_client.IsViewAiCameraDeployed())
			{
				if (TraceLogEx.traceSwitch.TraceVerbose)
				{
                    TraceLogEx.Write("< RemoteViewAiDeployer.DeployBeforeFsConnected: Already Deployed.");
				}

				return CameraDeployment.State.Deployed;
			}

			// On failure the client may fill instruction, and that text becomes the single
			// parameter of the warning message.
			string instruction = null;
			bool success = _client.DeployViewAiCamera(ref instruction);
			if (!success)
			{
				ViewAiDeployWarning warning = new ViewAiDeployWarning(
					Language.GetNLSText(Language.STRING_KEYS.FAILED_STB_VIEW_AI_DEPLOY, new string[] { instruction }));
				// NotDeployed is returned whether or not the warning is suppressed; suppression
				// only skips the dialog.
				if (!warning.IsSupressed())
				{
					warning.ShowDialog();
				}

				if (TraceLogEx.traceSwitch.TraceVerbose)
				{
                    TraceLogEx.Write("< RemoteViewAiDeployer.DeployBeforeFsConnected: Failed to Deploy: " + instruction);
				}

				return CameraDeployment.State.NotDeployed;
			}
			
			// The simulator name fills the prompt's one parameter, and Deployed is returned after
			// the dialog because no response callback is passed.
			string[] parameters = { FlightSimulator.GetSimulatorName() };
			string prompt = Language.GetNLSText(
				Language.STRING_KEYS.CompleteConfigurationAfterRestart_1p, parameters);
			Language.Dialogue(
				prompt,
				Language.MsgSeverity.Info,
				null);

			if (TraceLogEx.traceSwitch.TraceVerbose)
			{
				TraceLogEx.Write("< RemoteViewAiDeployer.DeployBeforeFsConnected: Deployed.");
			}

			return CameraDeployment.State.Deployed;
		}

		public string MakeAiCameraCommand()
		{
			// This deployer supplies no camera command, so callers always receive null.
			return null;
		}


		#region Private Methods
		private void OpenAgent()
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)
			{
                TraceLogEx.Write("> RemoteViewAiDeployer.OpenAgent");
			}

			try
			{
				this._client = new StbUt2DataClient();
				_client.Open();
			}
			catch (System.TimeoutException te)
			{
				// A timeout produces a localized message built from the formatted exception and
				// the simulator name, while any other exception produces a fixed English message
				// that wraps the original as its inner exception.
				string[] parts = { ExceptionHandler.FormatException(te),  FlightSimulator.GetSimulatorName() };
				string message = Language.GetNLSText(Language.STRING_KEYS.StbAgentConnPrbm_12p, parts);
				throw new StbDisconnectException(message);
			}
			catch (Exception e)
			{
				throw new StbDisconnectException(
					"Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details follow.",
					e);
			}

			if (TraceLogEx.traceSwitch.TraceVerbose)
			{
                TraceLogEx.Write("< RemoteViewAiDeployer.OpenAgent");
			}
		}

		private void CloseAgent()
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)
			{
                TraceLogEx.Write("> RemoteViewAiDeployer.CloseAgent");
			}

			// Exceptions from Close are only traced and never rethrown, and _client is cleared in
			// either case.
			try
			{
				_client.Close();
			}
			catch (Exception e)
			{
				if (TraceLogEx.traceSwitch.TraceVerbose)
				{
                    TraceLogEx.Write("RemoteViewAiDeployer.CloseAgent: Exception during client close: {0}", e);
				}
			}
			_client = null;

			if (TraceLogEx.traceSwitch.TraceVerbose)
			{
                TraceLogEx.Write("< RemoteViewAiDeployer.CloseAgent");
			}
		}
		#endregion

		/// <summary>
		/// Assigned in OpenAgent during construction and set to null by CloseAgent.
		/// </summary>
		private StbUt2DataClient _client;
	}
}
