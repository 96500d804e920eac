/*
 * Describes the parameter set handed to the update flow and converts it to and from the Jce tagged
 * binary format. ReadFrom and WriteTo both walk tags 0 to 14, and each tag is tied to the same
 * property in both methods, so the two must be changed together. Several properties start with
 * defaults, such as a limit of three versions and two start module paths. These hold until a read
 * or a caller replaces them.
 */
using ZENTERIX;
using System.Collections.Generic;
using Wup.Jce;

namespace Zenterix.Update
{
    public class UpdateParam : JceStruct
    {
        /// <summary>
        /// sSavePath, sGuid and sZenterixUA have no initializer and stay null until set or read.
        /// </summary>
        public string               sSavePath            { get; set; }
        public string               configSavePath       { get; set; } = "";
        public string               srcVersion           { get; set; } = "";
        /// <summary>
        /// Defaults to 3; on the wire it travels as tag 6, not in declaration order.
        /// </summary>
        public int                  iMaxVersionCount     { get; set; } = 3;
        public int                  iIsTestEnv           { get; set; }
        public List<string>         vStartModule         { get; set; } = new List<string>() { "zenterix.exe", @"\client\ZenterixClient.exe" };
        public string               sGuid                { get; set; }
        public string               sZenterixUA              { get; set; }
        public GetMobileUpdateInfoRsp    vPackeageDate        { get; set; } = new GetMobileUpdateInfoRsp();
        public string               sProjectName         { get; set; } = "示例直播客户端";
        public string               sProjectCode         { get; set; } = "ZenterixPcLive";
        public bool                 bIsUserClick         { get; set; }
        public long                 lUid                 { get; set; }
        /// <summary>
        /// Declared as a public field rather than a property, yet it is still serialized as tag 13.
        /// </summary>
        public List<string>         vWillExitContentForder = new List<string>();
        public string               sSetupPath          { get; set; } = "";

        /// <summary>
        /// Every tag is read as optional, and each call passes the property's current value as the
        /// fallback, so a stream lacking a tag leaves that property at its default or earlier
        /// value.
        /// </summary>
        public override void ReadFrom(JceInputStream _is)
        {
            sSavePath  = _is.Read(sSavePath, 0, false);
            configSavePath = _is.Read(configSavePath, 1, false);
            srcVersion = _is.Read(srcVersion, 2, false);
            iIsTestEnv = _is.Read(iIsTestEnv, 3, false);
            sGuid      = _is.Read(sGuid, 4, false);
            sZenterixUA    = _is.Read(sZenterixUA, 5, false);
            iMaxVersionCount = _is.Read(iMaxVersionCount, 6, false);
            vStartModule            = _is.Read(vStartModule, 7, false);
            vPackeageDate           = _is.Read(vPackeageDate, 8, false);
            sProjectName            = _is.Read(sProjectName, 9, false);
            bIsUserClick            = _is.Read(bIsUserClick, 10, false);
            lUid                    = _is.Read(lUid, 11, false);
            sProjectCode            = _is.Read(sProjectCode, 12, false);
            vWillExitContentForder  = _is.Read(vWillExitContentForder, 13, false);
            sSetupPath              = _is.Read(sSetupPath, 14, false);
        }

        /// <summary>
        /// Tag numbers here must match ReadFrom: iIsTestEnv is tag 3 and iMaxVersionCount tag 6,
        /// because peers decode by tag rather than by position.
        /// </summary>
        public override void WriteTo(JceOutputStream _os)
        {
            _os.Write(sSavePath, 0, false);
            _os.Write(configSavePath, 1, false);
            _os.Write(srcVersion, 2, false);
            _os.Write(iIsTestEnv, 3);
            _os.Write(sGuid, 4, false);
            _os.Write(sZenterixUA, 5, false);
            _os.Write(iMaxVersionCount, 6);
            _os.Write(vStartModule, 7);
            _os.Write(vPackeageDate, 8);
            _os.Write(sProjectName, 9, false);
            _os.Write(bIsUserClick, 10);
            _os.Write(lUid, 11);
            _os.Write(sProjectCode, 12, false);
            _os.Write(vWillExitContentForder, 13);
            _os.Write(sSetupPath, 14, false);
        }
    }
}
