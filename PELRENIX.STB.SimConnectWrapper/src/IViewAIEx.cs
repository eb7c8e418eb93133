/*
 * Defines the contract for extended views: create or delete the view in the simulator, attach it
 * to an AI object, activate it, and report its label and request id.
 */
using LockheedMartin.Prepar3D.SimConnect;
using PELRENIX.STB.Client;


namespace PELRENIX.STB.SimConnectWrapper
{

    interface IViewAiEx
    {

        void CreateViewEx(SimConnect simconnect);
        void DeleteViewEx();
        void CreateAiViewEx(uint fsObjectId, SimConnect simconnect);
        void DeleteAiViewEx(bool isSubjectAiDeleted, SimConnect simconnect);
        void ActivateAiViewEx(SimConnect simconnect);
        string GetUIText();
        StbSimConnect.DATA_REQUESTS GetObserverId();

    }


}
