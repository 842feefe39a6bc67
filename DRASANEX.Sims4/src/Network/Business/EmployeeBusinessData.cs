/*
 * Describes a business's staff through nested message types: employee id and type pairs, male and
 * female uniform lists tied to an employee type, and per-employee payroll records holding hours
 * per career level. The outer message holds these as repeated fields beside one daily wage total.
 * Each nested class is its own message and can be serialized on its own.
 */
using DRASANEX.Sims4.Network;
using DRASANEX.Sims4.Persistence.SimObjectAttributes;
using ProtoBuffer;
using ProtoBuffer.Serialization;
using System;
using System.ComponentModel;

namespace DRASANEX.Sims4.Network.Business
{
    public class EmployeeBusinessData : ProtoMessageBase<EmployeeBusinessData>
    {
		/// <summary>
		/// Pairs an employee's Sim id with the employee type, both as fixed 64-bit values.
		/// </summary>
		public class EmployeeBusinessDataEmployeeData : ProtoMessageBase<EmployeeBusinessData.EmployeeBusinessDataEmployeeData>
		{
			[ProtoMember(1, ValueType=ValueTypes.TYPE_FIXED64)]
			[DefaultValue(0)]
			public ulong EmployeeType
			{
				get;
				set;
			}
			
			[ProtoMember(2, ValueType=ValueTypes.TYPE_FIXED64)]
			[DefaultValue(0)]
			public ulong EmployeeId
			{
				get;
				set;
			}
			
		}
		
		/// <summary>
		/// Links one employee type to the uniform outfit stored as MannequinSimData, which is
		/// nested as a message.
		/// </summary>
		public class BusinessUniformData : ProtoMessageBase<EmployeeBusinessData.BusinessUniformData>
		{
			[ProtoMember(1, ValueType=ValueTypes.TYPE_FIXED64)]
			[DefaultValue(0)]
			public ulong EmployeeType
			{
				get;
				set;
			}
			
			[ProtoMember(2, ValueType=ValueTypes.TYPE_MESSAGE)]
			[DefaultValue(null)]
			public MannequinSimData EmployeeUniformData
			{
				get;
				set;
			}
			
		}
		
		/// <summary>
		/// Payroll record for one Sim: a clock-in time plus a list of hours worked, split by career
		/// level.
		/// </summary>
		public class BusinessDataPayroll : ProtoMessageBase<EmployeeBusinessData.BusinessDataPayroll>
		{
			/// <summary>
			/// One payroll line giving the hours worked at a single career level, identified by its
			/// 64-bit guid.
			/// </summary>
			public class BusinessDataPayrollEntry : ProtoMessageBase<EmployeeBusinessData.BusinessDataPayroll.BusinessDataPayrollEntry>
			{
				[ProtoMember(1, ValueType=ValueTypes.TYPE_FIXED64)]
				[DefaultValue(0)]
				public ulong CareerLevelGuid
				{
					get;
					set;
				}
				
				/// <summary>
				/// Float field, four bytes on the wire, so hours can be fractional, such as 2.5.
				/// </summary>
				[ProtoMember(2, ValueType=ValueTypes.TYPE_FLOAT)]
				[DefaultValue(0f)]
				public float HoursWorked
				{
					get;
					set;
				}
				
			}
			
			[ProtoMember(1, ValueType=ValueTypes.TYPE_FIXED64)]
			[DefaultValue(0)]
			public ulong SimId
			{
				get;
				set;
			}
			
			/// <summary>
			/// Varint uint64 rather than fixed64, so its size on the wire grows with the value.
			/// </summary>
			[ProtoMember(2, ValueType=ValueTypes.TYPE_UINT64)]
			[DefaultValue(0)]
			public ulong ClockInTime
			{
				get;
				set;
			}
			
			[ProtoMember(3, ValueType=ValueTypes.TYPE_MESSAGE, Kind=LabelKinds.label_repeated)]
			public EmployeeBusinessData.BusinessDataPayroll.BusinessDataPayrollEntry[] PayrollData
			{
				get;
				set;
			}
			
		}
		
		[ProtoMember(1, ValueType=ValueTypes.TYPE_MESSAGE, Kind=LabelKinds.label_repeated)]
		public EmployeeBusinessData.EmployeeBusinessDataEmployeeData[] EmployeeData
		{
			get;
			set;
		}
		
		/// <summary>
		/// Signed 32-bit total; negative values are legal on the wire and take ten bytes.
		/// </summary>
		[ProtoMember(2, ValueType=ValueTypes.TYPE_INT32)]
		[DefaultValue(0)]
		public int DailyEmployeeWages
		{
			get;
			set;
		}
		
		/// <summary>
		/// Uniforms are kept in two separate lists by sex, and each entry is matched to staff
		/// through its EmployeeType.
		/// </summary>
		[ProtoMember(3, ValueType=ValueTypes.TYPE_MESSAGE, Kind=LabelKinds.label_repeated)]
		public EmployeeBusinessData.BusinessUniformData[] EmployeeUniformsMale
		{
			get;
			set;
		}
		
		[ProtoMember(4, ValueType=ValueTypes.TYPE_MESSAGE, Kind=LabelKinds.label_repeated)]
		public EmployeeBusinessData.BusinessUniformData[] EmployeeUniformsFemale
		{
			get;
			set;
		}
		
		/// <summary>
		/// One BusinessDataPayroll per Sim, each written as its own length-delimited field 5.
		/// </summary>
		[ProtoMember(5, ValueType=ValueTypes.TYPE_MESSAGE, Kind=LabelKinds.label_repeated)]
		public EmployeeBusinessData.BusinessDataPayroll[] EmployeePayroll
		{
			get;
			set;
		}
    }
}
