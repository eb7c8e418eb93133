using PELRENIX.STB.ClientInterface;
using PELRENIX.STB.Deployer;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator.Names;

namespace PELRENIX.STB.Client
{
	/// <summary>
	/// This class will automatically deploy a STB view.view.cfg file into
	/// the user's SimConnect.cfg file.  This deployment will only occur
	/// if the user has not already deployed such a file.
	/// </summary>
	public class LocalViewAiDeployer : FsCameraDeployer, IStbCameraDeployer
	{
		public LocalViewAiDeployer()
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)
			{
				TraceLogEx.Write(">< LocalViewAiDeployer.ctor");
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
				TraceLogEx.Write("> LocalViewAiDeployer.DeployBeforeFsConnected");
			}

			// An earlier deployment short-circuits here, so neither the failure warning nor the
			// restart prompt is shown again on later runs.
			if (IsDeployed())
			{
				if (TraceLogEx.traceSwitch.TraceVerbose)
				{
					TraceLogEx.Write("< LocalViewAiDeployer.DeployBeforeFsConnected: Already Deployed.");
				}
				return CameraDeployment.State.Deployed;
			}

			// Deploy fills instruction through ref; on failure it is passed into the warning text
			// and the trace line, so it may still be null there.
			string instruction = null;
			bool success = Deploy(ref instruction);
			if (!success)
			{
				ViewAiDeployWarning warning = new ViewAiDeployWarning(
					Language.GetNLSText(
					Language.STRING_KEYS.FAILED_STB_VIEW_AI_DEPLOY,
						new string[] { instruction }));
				// A suppressed warning skips only the dialog; the method still returns NotDeployed
				// and traces the failure.
				if (!warning.IsSupressed())
				{
					warning.ShowDialog();
				}
				if (TraceLogEx.traceSwitch.TraceVerbose)
				{
					TraceLogEx.Write("< LocalViewAiDeployer.DeployBeforeFsConnected: Failed to Deploy: " + instruction);
				}
				return CameraDeployment.State.NotDeployed;
			}
			
			// Success does not take effect until the simulator restarts, yet Deployed is returned
			// at once because the file is already written.
			string[] parameters = { FlightSimulator.GetSimulatorName() };
			string prompt = Language.GetNLSText(
				Language.STRING_KEYS.CompleteConfigurationAfterRestart_1p, parameters);
			Language.Dialogue(
				prompt,
				Language.MsgSeverity.Info,
				null);

			if (TraceLogEx.traceSwitch.TraceVerbose)
			{
				TraceLogEx.Write("< LocalViewAiDeployer.DeployBeforeFsConnected: Deployed.");
			}
			return CameraDeployment.State.Deployed;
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
				TraceLogEx.Write(">< LocalViewAiDeployer.DeployAfterFsConnected.");
			}
			// Locally the same check-and-deploy runs after connection as before it, so a
			// deployment done before connecting returns Deployed here without prompting again.
			return DeployBeforeFsConnected();
		}

		// Techincal Note: explicit interface implementation.
		// Redundant because the method in the base class already
		// has the same name.  This is done to clarify the interface
		// inheritance in the class declaration above.
		string IStbCameraDeployer.MakeAiCameraCommand()
		{
			return base.MakeAiCameraCommand();
		}
	}
}
