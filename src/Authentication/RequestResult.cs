/*
 * Pairs a request status with its payload; by default they are Unknown and the type's default
 * value.
 */
namespace NVIDIA.GridService.Authentication
{
	public sealed class RequestResult<T>
	{
		public RequestResult(RequestStatus status = RequestStatus.Unknown, T result = default(T))
		{
			Status = status;
			Result = result;
		}

		#region Properties

		public RequestStatus	Status { get; set; }
		public T				Result { get; set; }

		#endregion
	}
}
