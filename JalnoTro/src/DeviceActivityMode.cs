/*
 * Short values 0 to 3; None is 0 though declared after 1 and 2, and PassageRegistered adds 3.
 */
namespace JalnoTro {    

    public enum DeviceActivityMode : short {

        ///<summary>UseDeviceGroup</summary>
        UseDeviceGroup = 1,

        ///<summary>Custom</summary>
        Custom = 2,

        ///<summary>None</summary>
        None = 0,
        DeviceGroups = UseDeviceGroup, CustomDefinition = Custom,
        PassageRegistered = 3,
    }
}
