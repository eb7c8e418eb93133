using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;


namespace PELRENIX.STB.Deployer
{
    // AddOnXml deployers are those that derive and implement the IDeployableObjects contract and refer to an 'AddOn.Xml' format object configuration.
    public abstract class AddOnXmlDeployer : DeployableObjects, IDeployableObjects
    {

        /// <summary>
        /// Every deployer writes the same file name, so the folder returned by GetDeployedXmlPath
        /// is the only thing that tells deployments apart.
        /// </summary>
        private const string DEPLOYED_ADD_ON_FILE = "add-on.xml";

        /// <summary>
        /// This value is added to the description on deploy and then compared again in IsDeployed
        /// to recognise this deployer's own file.
        /// </summary>
        private ApplicationType _deployerAppType;  // which app is generally creating this.

        // Generally STB Addons share these XML Path / Description entries, so we have a base class to deploy those objects, and offer the base class 
        // to the deployment object (SimBase.Document/AddOn.Component/Path, and AddOn.Description ... in the deployment objects this is implemented in.
        private const string DESCRIPTION_NODE_PATH = "/SimBase.Document/AddOn.Description";
        private const string PATH_NODE_PATH = "/SimBase.Document/AddOn.Component/Path";
        private const string STB_TAG_NODE_PATH = "/SimBase.Document/AddOn.STBTag";
        private const string SIMBASE_NODE_PATH = "/SimBase.Document";

        //
        private const string STB_CLIENT_DESCRIPTION = "installed by STB Client";
        /// <summary>
        /// IsDeployed matches these suffixes with EndsWith, so changing the text makes files that
        /// are already deployed report as not deployed.
        /// </summary>
        private const string STB_DS_DESCRIPTION = "installed by STB Data Server";
        private const string UNKNOWN_DESCRIPTION = "installed by Unknown";
        
        //
        // Abstract members
        //
        
        // Specific add-on UpdatePath type functions implemented by dependant classes.
        protected abstract void UpdatePathNode(XmlNode pathNode);
        /// <summary>
        /// GetXmlSamplePath gives the template file read on Deploy, and GetDeployedXmlPath gives
        /// the folder that receives add-on.xml and that Remove deletes completely.
        /// </summary>
        protected abstract string GetXmlSamplePath();
        protected abstract string GetDeployedXmlPath();

        public AddOnXmlDeployer(ApplicationType deployerAppType)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithThreadId("> AddOnXmlDeployer.ctor DeployerAppType:{0}", deployerAppType);
            _deployerAppType = deployerAppType;
        }

        //
        // Removes the STB tag from the deployed add-on XML.
        public bool RemoveStbTag()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> AddOnXmlDeployer.RemoveStbTag()");

            XmlDocument xmlDoc = LoadDeployedXml();
            if (xmlDoc == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AddOnXmlDeployer.RemoveStbTag() FALSE: Unable to load deployed XML.");
                return false;
            }

            // The search uses an absolute path, so it finds the SimBase.Document root element
            // itself.
            XmlNode simBaseNode = xmlDoc.DocumentElement.SelectSingleNode(SIMBASE_NODE_PATH);
            if (simBaseNode == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AddOnXmlDeployer.RemoveStbTag() FALSE:SimBase node not found.");
                return false;
            }

            // When there is no tag, the file is left as it was and the method returns false.
            XmlNode stbTagNode = xmlDoc.DocumentElement.SelectSingleNode(STB_TAG_NODE_PATH);
            if (stbTagNode == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AddOnXmlDeployer.RemoveStbTag() FALSE:STB Tag not found.");
                return false;
            }

            // remove the STb tag
            simBaseNode.RemoveChild(stbTagNode);

            // Save it back out to the file it came from.
            SaveXML(xmlDoc);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AddOnXmlDeployer.RemoveStbTag() TRUE");
            return true;
        }

        //
        // Save the sample document, updated for this deployer, to the deployment folder.
        public bool Deploy(ref string errorMsg)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> AddOnXmlDeployer.Deploy()");

            // Check for deployment preconditions.
            if (!IsDeployable(ref errorMsg))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AddOnXmlDeployer.Deploy() Failed: {0}", errorMsg);
                return false;
            }

            // Attempt deployment
            try
            {
                // Open the sample into a local doc (don't overwrite the add-on xml template object)
                string sampleAddonXml = GetXmlSamplePath();
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AddOnXmlDeployer.Deploy(): Opening XML sample '{0}'", sampleAddonXml);
                XmlDocument xmlDoc = new XmlDocument();
                // The sample is loaded fresh on every Deploy, so the template is never changed and
                // the description suffix is added only once.
                xmlDoc.Load(sampleAddonXml);

                // On every Path node, update the path
                XmlNodeList pathNodes = xmlDoc.DocumentElement.SelectNodes(PATH_NODE_PATH);
                foreach (XmlNode node in pathNodes)
                {
                    // FirstChild is assumed to be the text node; a Path element with no content
                    // gives null to UpdatePathNode.
                    XmlNode pathTextNode = node.FirstChild;

                    // This must be implemented by the derived class.
                    UpdatePathNode(pathTextNode);
                }

                // append the installing application to the description
                UpdateDescriptionValue(xmlDoc);

                // save the edited file         
                SaveXML(xmlDoc);
            }
            catch (Exception e)
            {
                errorMsg = ExceptionHandler.FormatException(e);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AddOnXmlDeployer.Deploy() Deployment failed: {0}.", errorMsg);
                return false;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AddOnXmlDeployer.Deploy() Deployed.");
            return true;
        }

        //
        private void SaveXML(XmlDocument doc)
        {
            string folderPath = GetDeployedXmlPath();

            // Create folder if required
            if (!Directory.Exists(folderPath))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AddOnXmlDeployer.SaveXML() Creating deployment folder '{0}'", folderPath);
                // The folder is created on demand; IsDeployable only checked that the parent
                // add-ons folder exists.
                Directory.CreateDirectory(folderPath);
            }

            // Create final path
            string destinationFilePath = Path.Combine(folderPath, DEPLOYED_ADD_ON_FILE);

            // Save addon.xml
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AddOnXmlDeployer.SaveXML() Saving Addon Configuration to '{0}'", destinationFilePath);
            // An existing add-on.xml is overwritten without warning.
            doc.Save(destinationFilePath);
        }

        //
        //
        private void UpdateDescriptionValue(XmlDocument doc)
        {

            // Description
            XmlNode descriptionNode = doc.DocumentElement.SelectSingleNode(DESCRIPTION_NODE_PATH);
            if (descriptionNode == null)
                throw new System.IO.InvalidDataException("AddOn.Description node not found in sample XML.");
            string oldDescription = descriptionNode.FirstChild.Value;
            // Appends the suffix to the sample text; for example, a sample text ending with a
            // space followed by the client suffix gives "... installed by STB Client", which
            // toApplicationType later reads as CLIENT.
            descriptionNode.FirstChild.Value = descriptionNode.FirstChild.Value + toString(_deployerAppType);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AddOnXmlDeployer.UpdateDescriptionValue() Changed description to '{0}'", descriptionNode.FirstChild.Value);
        }
        #region IDeployableObjects

        /// <summary>
        /// Reports whether the deployed item is at the correct version.
        /// </summary>
        public Tristate IsCorrectVersion()
        {
            // We can't verify whether the deployed item is at the corrrect version due to the version handling at the time of writing
            // STB doesn't yet have a versioning of deployed components, therefore supporting differet versions of components.
            // It would require a version tag to be added in all of the deploy files, STB code, whenever the deployment file is changed.
            return Tristate.Unknown;
        }


        public bool IsDeployable(ref string errorMsg)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> AddOnXmlDeployer.IsDeployable()");

            string simDocumentsAddOnsFolder = FileHelper.Instance.GetSimDocumentsAddOnsPath();
            // Only the add-ons root is checked; the deployer's own subfolder may be missing.
            if (!Directory.Exists(simDocumentsAddOnsFolder))
            {
                // this is a likely error when the user deploys then removes P3D or P3DV4 but leaves other applications on the PC.
                errorMsg = string.Format("My Documents Addons folder '{0}' does not exist.", simDocumentsAddOnsFolder);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AddOnXmlDeployer.IsDeployable() NOT deployable: {0}", errorMsg);
                return false; 
            }
            errorMsg = null;
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> AddOnXmlDeployer.IsDeployable(): Deployable to {0}", simDocumentsAddOnsFolder);
            return true;
        }

        //
        // Try to load add-on.xml at the deployable location.
        private XmlDocument LoadDeployedXml()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> AddOnXmlDeployer.LoadDeployedXml()");

            // Get the deployment folder
            string deployPath = GetDeployedXmlPath();
            if (!Directory.Exists(deployPath))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AddOnXmlDeployer.LoadDeployedXml() Folder does not exist '{0}'", deployPath);
                return null;
            }

            // open the add-on file if it doesn't exist, return null
            string addOnPath = Path.Combine(deployPath, DEPLOYED_ADD_ON_FILE);
            if (!File.Exists(addOnPath))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AddOnXmlDeployer.LoadDeployedXml() File does not exist '{0}'", addOnPath);
                return null;
            }

            // Open deployed add-on file.
            XmlDocument addOnXml = new XmlDocument();
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AddOnXmlDeployer.LoadDeployedXml() Opening deployed AddOn XML '{0}'", addOnPath);
            // A corrupt file throws XmlException from here; IsDeployed and RemoveStbTag do not
            // catch it.
            addOnXml.Load(addOnPath);

            // done
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AddOnXmlDeployer.LoadDeployedXml() Loaded");
            return addOnXml;
        }

        public bool IsDeployed()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> AddOnXmlDeployer.IsDeployed()");
            
            // The file doesn't exist it cant be deployed.
            XmlDocument addOnXml = LoadDeployedXml();
            if (addOnXml == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AddOnXmlDeployer.IsDeployed() FALSE: Unable to load deployed XML.");
                return false;
            }

            // Confirm the description section exists.
            XmlNode descriptionNode = addOnXml.DocumentElement.SelectSingleNode(DESCRIPTION_NODE_PATH);
            if (descriptionNode == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AddOnXmlDeployer.IsDeployed() FALSE: AddOn.Description Node Not Found");
                return false;
            }

            // Ensure that the manual component of the name matches that indicated by the requestor so as not to be confused with other components 
            // existing in the add-on XML e.g. an STB artifact that is missing or an STB-DS artifact deployed on the sim computer.
            string addOnDescriptionTagValue = descriptionNode.FirstChild.Value;   // the value could be not manual
            // A file written by another deployer type reads as another application type, so it is
            // not counted as deployed by this one.
            ApplicationType requestingAppType = toApplicationType(addOnDescriptionTagValue);
            if (requestingAppType != _deployerAppType)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AddOnXmlDeployer.IsDeployed() FALSE: Deployed Description ending '{0}' does not match deployer configuration '{1}', therefore the deployed content is from another entity. (e.g. the deployer is STB and deployed content from STB-DS.", requestingAppType, _deployerAppType);
                return false;
            }

            // Return a positive for now.
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AddOnXmlDeployer.IsDeployed() TRUE");
            return true;
        }

        public void Remove()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> AddOnXmlDeployer.Remove()");

            string deployedFolderPath = GetDeployedXmlPath();
            if (Directory.Exists(deployedFolderPath))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AddOnXmlDeployer.Remove() Deleting deployment folder '{0}'", deployedFolderPath);
                // Deletes the whole deployment folder recursively, not just add-on.xml.
                Directory.Delete(deployedFolderPath, true);
            }
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AddOnXmlDeployer.Remove()");
        }

        public bool requiresElevation()
        {
            // Deploying and removing AddOn.Xml artifacts have no inherent requirement for elevation.
            return false;
        }

        public bool RemovalMayAffectOthers()
        {
            return false;
        }

        public bool isRemovable(ref string errorMsg)
        {
            errorMsg = null;
            return true;
        }

        #endregion

        private ApplicationType toApplicationType(string addOnDescripionNodeValue)
        {
            // The client suffix is tested first; the two suffixes do not end the same way, so the
            // order does not change the result.
            if (addOnDescripionNodeValue.EndsWith(STB_CLIENT_DESCRIPTION))
                return ApplicationType.TrafficBoard;
            else if (addOnDescripionNodeValue.EndsWith(STB_DS_DESCRIPTION))
                return ApplicationType.StbDataServer;
            else
                return ApplicationType.IsUnknown;
        }

        private string toString(ApplicationType app)
        {
            switch (app)
            {
                case ApplicationType.TrafficBoard:
                    return STB_CLIENT_DESCRIPTION;
                case ApplicationType.StbDataServer:
                    return STB_DS_DESCRIPTION;
            }
            // Any type that is not CLIENT or SERVER writes the Unknown suffix, which
            // toApplicationType then reads as IsUnknown.
            return UNKNOWN_DESCRIPTION;
        }
    }
}
