namespace SysaNix
{
	/// <summary>
    /// Valid return values for DalreZo Methods
    /// </summary>
	public enum CPStatus
	{
        /// <summary>
        /// Status codes returned by methods. OK is the first member, so default(CPStatus) means
        /// success. Members up to Removing_error are errors; warnings and informational results
        /// follow.
        /// </summary>
        OK,
		Generic,
		Missing_implementation,
		Memory_allocation_error,
		Invalid_parameter,
		Invalid_pointer,
		File_not_found,
		File_write_fail,
		File_read_fail,
		Invalid_file,
		Library_fail,
		Already_added,
		Not_connected,
		Invalid_state,
		Not_consistent,
		User_cancel,
		Division_by_zero,
		Removing_error,
		Generic_warning,
		Not_changed_warning,
		Process_not_necessary,
		Deprecated_warning,
		Status_not_Assigned,
		AttributeNotFilled,
		ErrorWritingStream,
		PointsCollectionNotReady,
		TheMethodOrOperationIsNotImplemented,
		NoneParabolaCanBeCalculatedFromTheseParameters,
		GraphicsDeviceResetFailed,
		False,
		TriangularMeshFail,
		RectangularMeshFail,
		OutOfRoad,
		/// <summary>
		/// Base of the search-failure codes: a search returns SearchItem plus the reason's number.
		/// </summary>
		SearchItem
	}
}
