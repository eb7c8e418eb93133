/*
 * Manages a Prepar3D SimConnect camera attached to a sim object. The constructor stores an
 * attachment offset and orientation under a new Guid, and CreateViewEx registers them as a camera
 * definition. CreateAiViewEx then creates an instance of that definition on a given object. All
 * AICamera objects share one static activeCamera, so starting a view on one camera first tears
 * down the instance of whichever camera was active. DeleteAiViewEx only acts once an instance id
 * has been stored through SetInstanceId; before that it leaves everything, including activeCamera,
 * unchanged.
 */
using System;
using System.Text;
using LockheedMartin.Prepar3D.SimConnect;
using PELRENIX.STB.Client;
using PELRENIX.STB.Messages;

namespace PELRENIX.STB.SimConnectWrapper
{
    class AICamera : ViewAiEx, IViewAiEx
    {
        /// <summary>
        /// Static, so it is shared by every AICamera; IsCameraTrackingAi and DeleteActiveCamera
        /// read it, and CreateAiViewEx and DeleteAiViewEx set and clear it.
        /// </summary>
        private static AICamera activeCamera;
        private SIMCONNECT_DATA_XYZ _origin;
        private SIMCONNECT_DATA_PBH _direction;
        private Guid _guid;
        private string _title;
        /// <summary>
        /// Zero means no instance id is known, and DeleteAiViewEx treats zero as nothing to delete.
        /// </summary>
        private uint _instanceId = 0;
        /// <summary>
        /// Set by CreateAiViewEx and cleared only when an instance is actually deleted.
        /// </summary>
        private uint _trackedSimObjectId = 0;

        public AICamera(string uiText, StbSimConnect.DATA_REQUESTS dataRequest, string title, double x, double y, double z, double pitch, double bank, double heading) :
           base(uiText, dataRequest)
        {
            _title = title;

            _origin = new SIMCONNECT_DATA_XYZ();
            _origin.x = x;
            _origin.y = y;
            _origin.z = z;

            _direction = new SIMCONNECT_DATA_PBH();
            _direction.Pitch = pitch;
            _direction.Bank = bank;
            _direction.Heading = heading;

            // A fresh Guid per object gives each AICamera its own camera definition, even when two
            // share a title.
            _guid = Guid.NewGuid();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("AICamera x:");
            sb.Append(_origin.x);
            sb.Append(", y:");
            sb.Append(_origin.y);
            sb.Append(", z:");
            sb.Append(_origin.z);
            sb.Append(", p:");
            sb.Append(_direction.Pitch);
            sb.Append(", b:");
            sb.Append(_direction.Bank);
            sb.Append(", h:");
            sb.Append(_direction.Heading);
            sb.Append(", Title:");
            sb.Append(_title);
            sb.Append(", dataRq:");
            sb.Append(_dataRequest);
            sb.Append(", instance:");
            sb.Append(_instanceId);
            sb.Append("_trackedSimObjectId:");
            sb.Append(_trackedSimObjectId);

            return sb.ToString();
        }

        public void CreateViewEx(SimConnect simconnect)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("><AICamera.CreateViewEx() Camera:{0}" + ToString());
            simconnect.CreateCameraDefinition(_guid,
                                              SIMCONNECT_CAMERA_TYPE.TO_ATTACHMENT_POINT,
                                              _title,
                                              _origin,
                                              _direction
                                              );
        }

        public void DeleteViewEx()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< AICameraDeleteViewEx() Camera:{0}" + ToString());
        }

        public void CreateAiViewEx(uint fsObjectId, SimConnect simconnect)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> AICamera.CreateAiViewEx() fsObjectId:#{0}, camera:{1}", fsObjectId, ToString());

            // If the previous camera never received an instance id, its DeleteAiViewEx does
            // nothing, yet activeCamera is still overwritten below.
            if (activeCamera != null)
            {
                activeCamera.DeleteAiViewEx(false, simconnect);
            }

            // No instance id is recorded here; _instanceId keeps its old value until SetInstanceId
            // is called.
            simconnect.CreateCameraInstance(this._guid, this._title, fsObjectId, this._dataRequest);
            _trackedSimObjectId = fsObjectId;
            activeCamera = this;

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AICamera.CreateAiViewEx() Camera:{0}", ToString());
        }

        public void DeleteAiViewEx(bool isSubjectAiDeleted, SimConnect simconnect)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> AICamera.DeleteAiViewEx() Camera:{0}", ToString());

            // Skips all cleanup while the id is zero, so a repeated call is harmless.
            if (this._instanceId != 0)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AICamera.DeleteAiViewEx() Deleting AI Camera Instance");
                simconnect.DeleteCameraInstance(this._guid, this._instanceId);
                // Resetting both ids and activeCamera makes IsCameraTrackingAi stop matching this
                // object.
                this._instanceId = 0;
                this._trackedSimObjectId = 0;
                activeCamera = null;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AICamera.DeleteAiViewEx() Camera:{0}", ToString());
        }

        /// <summary>
        /// Must run before DeleteAiViewEx, or that method cannot remove the instance.
        /// </summary>
        public void SetInstanceId(uint instanceId)
        {
            this._instanceId = instanceId;
        }

        public void ActivateAiViewEx(SimConnect simconnect)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< AICamera.ActivateAiViewEx() Camera:{0}" + ToString());
            // Switches views by title, so the title has to match the one given to
            // CreateCameraDefinition.
            simconnect.ChangeView(this._title);
        }

        public StbSimConnect.DATA_REQUESTS GetObserverId()
        {
            return _dataRequest;
        }

        /// <summary>
        /// For example, after CreateAiViewEx(42, ...), IsCameraTrackingAi(42) returns true and
        /// IsCameraTrackingAi(7) returns false, until the instance is deleted.
        /// </summary>
        public static bool IsCameraTrackingAi(uint simObjectId)
        {
            if (activeCamera == null)
            {
                return false;
            }

            return activeCamera._trackedSimObjectId == simObjectId;
        }

        /// <summary>
        /// Lets callers tear down the current camera without holding a reference to it; with no
        /// active camera it only logs.
        /// </summary>
        public static void DeleteActiveCamera(SimConnect simconnect)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> AICamera.DeleteActiveCamera()");

            if (activeCamera == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> AICamera.DeleteActiveCamera() No active camera.");
            }
            else
            {
                activeCamera.DeleteAiViewEx(false, simconnect);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AICamera.DeleteActiveCamera()");
            }
        }

    }

}
