/*
 * Result envelope: under data-contract serialization the success flag is left out, and only
 * messageError and errorType are written.
 */
using System.Runtime.Serialization;

namespace ParkingLotControl.InternalModels;


[DataContract]
public class ResultVO
{
  [IgnoreDataMember]
  public bool Sucessfull { get; set; } = false;

  [DataMember(Name = "messageError")]
  public string? MessageError { get; set; }

  [DataMember(Name = "errorType")]
  public string? ErrorType { get; set; }
}

public class ResultDataVO<T> : ResultVO
{
  public T? Data { get; set; }
}
