/*
 * Supplies SLua with a fixed list of registration callbacks, one per generated wrapper class, that
 * expose game-client, behaviac behaviour-tree, collection and DOTween types to Lua scripts. Each
 * callback is a static reg method taking an IntPtr, which in SLua is the native Lua state the
 * wrapper registers its type into. The class holds no state. GetBindList only builds and hands
 * back the delegates; running them, and the state they write into, belong to whoever calls it.
 */
using System;

namespace SLua
{
	/// <summary>
	/// The LuaBinder attribute marks this class for SLua's binder lookup. Its argument 3 is the
	/// order value SLua uses when it has several binder classes to process.
	/// </summary>
	[LuaBinder(3)]
	public class BindCustom
	{
		/// <summary>
		/// Empty public constructor. The class has no fields, so an instance carries nothing, and
		/// GetBindList is static and does not need one.
		/// </summary>
		public BindCustom() {}
		/// <summary>
		/// Returns the callbacks without invoking any of them. A caller is expected to invoke each
		/// entry with the same Lua state pointer. An entry's reg code touches the Lua state only
		/// when the delegate is called, not when the array is built.
		/// </summary>
		public static Action<IntPtr>[] GetBindList()
		{
			// The array initializer runs on every call, so each call yields a new array whose
			// order is exactly the listing below. Base types come before types built on them:
			// behaviac_Agent precedes behaviac_GenericAgent, and behaviac_BehaviorTask precedes
			// LeafTask, BranchTask and CompositeTask. A caller walking the array from index 0
			// therefore runs a base type's reg before its subclasses' reg, and moving an entry
			// changes which registrations have already happened when it runs. Names such as
			// List_1_int or TweenerCore_3_..._Vector3_..._VectorOptions stand for single closed
			// generic types, such as List<int>. Only those exact type arguments get a wrapper, not
			// the open generic.
			Action<IntPtr>[] list= {
				Lua_AudioDesc.reg
				,Lua_ClickEventTriggerListener.reg
				,Lua_DragEventTriggerListener.reg
				,Lua_EventTriggerListener.reg
				,Lua_FPSMonitor.reg
				,Lua_MaterialController.reg
				,Lua_ShaderDesc.reg
				,Lua_ModelPrefabDesc.reg
				,Lua_ParticleDesc.reg
				,Lua_PostEffector.reg
				,Lua_UIAtlasDesc.reg
				,Lua_UIPrefabDesc.reg
				,Lua_GameClient_AoiManager.reg
				,Lua_GameClient_AppDelegate.reg
				,Lua_GameClient_AppInterface.reg
				,Lua_GameClient_AssetBundleLoader.reg
				,Lua_GameClient_AssetConfig.reg
				,Lua_GameClient_AssetManager.reg
				,Lua_GameClient_AssetPathCache.reg
				,Lua_GameClient_GameConfig.reg
				,Lua_GameClient_GameConstants.reg
				,Lua_GameClient_GameStateMachine.reg
				,Lua_GameClient_LuaProfile.reg
				,Lua_GameClient_MaterialManager.reg
				,Lua_GameClient_NetManager.reg
				,Lua_GameClient_ResUpdate.reg
				,Lua_GameClient_ResDownloadMgr.reg
				,Lua_GameClient_ScriptManager.reg
				,Lua_GameClient_SdkHelper.reg
				,Lua_GameClient_SdkHelper_SdkEvent.reg
				,Lua_GameClient_UIManager.reg
				,Lua_GameClient_UserRecord.reg
				,Lua_GameClient_VoiceManager.reg
				,Lua_GameClient_GameClient.reg
				,Lua_GameClient_InitModule.reg
				,Lua_GameClient_FileUtils.reg
				,Lua_GameClient_GameTool.reg
				,Lua_GameClient_HttpRequest.reg
				,Lua_GameClient_JsonConverter.reg
				,Lua_GameClient_SqliteTool.reg
				,Lua_GameClient_ZipUtility.reg
				,Lua_behaviac_BehaviorLoader.reg
				,Lua_behaviac_BehaviorLoaderImplement.reg
				,Lua_behaviac_Agent.reg
				,Lua_behaviac_GenericAgent.reg
				,Lua_behaviac_Agent_State_t.reg
				,Lua_behaviac_Agent_CTagObjectDescriptor.reg
				,Lua_behaviac_Agent_StructConverter.reg
				,Lua_behaviac_Context.reg
				,Lua_behaviac_Context_HeapItem_t.reg
				,Lua_behaviac_ERefType.reg
				,Lua_behaviac_TypeMetaInfoAttribute.reg
				,Lua_behaviac_GeneratedTypeMetaInfoAttribute.reg
				,Lua_behaviac_MemberMetaInfoAttribute.reg
				,Lua_behaviac_MethodMetaInfoAttribute.reg
				,Lua_behaviac_ParamMetaInfoAttribute.reg
				,Lua_behaviac_FileManager.reg
				,Lua_behaviac_EActionResult.reg
				,Lua_behaviac_LogMode.reg
				,Lua_behaviac_LogManager.reg
				,Lua_behaviac_CAgentMethodVoidBase.reg
				,Lua_behaviac_CAgentMethodVoid.reg
				,Lua_behaviac_CAgentStaticMethodVoid.reg
				,Lua_behaviac_AgentMeta.reg
				,Lua_behaviac_AgentMetaVisitor.reg
				,Lua_behaviac_CompareValueBool.reg
				,Lua_behaviac_CompareValueInt.reg
				,Lua_behaviac_CompareValueLong.reg
				,Lua_behaviac_CompareValueShort.reg
				,Lua_behaviac_CompareValueByte.reg
				,Lua_behaviac_CompareValueUInt.reg
				,Lua_behaviac_CompareValueULong.reg
				,Lua_behaviac_CompareValueUShort.reg
				,Lua_behaviac_CompareValueUByte.reg
				,Lua_behaviac_CompareValueChar.reg
				,Lua_behaviac_CompareValueFloat.reg
				,Lua_behaviac_CompareValueDouble.reg
				,Lua_behaviac_CompareValueString.reg
				,Lua_behaviac_CompareValueObject.reg
				,Lua_behaviac_ComparerRegister.reg
				,Lua_behaviac_ComputeValueInt.reg
				,Lua_behaviac_ComputeValueLong.reg
				,Lua_behaviac_ComputeValueShort.reg
				,Lua_behaviac_ComputeValueByte.reg
				,Lua_behaviac_ComputeValueUInt.reg
				,Lua_behaviac_ComputeValueULong.reg
				,Lua_behaviac_ComputeValueUShort.reg
				,Lua_behaviac_ComputeValueUByte.reg
				,Lua_behaviac_ComputeValueFloat.reg
				,Lua_behaviac_ComputeValueDouble.reg
				,Lua_behaviac_ComputerRegister.reg
				,Lua_behaviac_EOperatorType.reg
				,Lua_behaviac_OperationUtils.reg
				,Lua_behaviac_Property.reg
				,Lua_behaviac_CStringID.reg
				,Lua_behaviac_CSerializationID.reg
				,Lua_behaviac_CPropertyNode.reg
				,Lua_behaviac_CMethodBase.reg
				,Lua_behaviac_CMemberBase.reg
				,Lua_behaviac_CFieldInfo.reg
				,Lua_behaviac_CProperyInfo.reg
				,Lua_behaviac_CTextNode.reg
				,Lua_behaviac_Utils.reg
				,Lua_behaviac_Debug.reg
				,Lua_behaviac_StringUtils.reg
				,Lua_behaviac_SocketUtils.reg
				,Lua_behaviac_Atomic32.reg
				,Lua_behaviac_SocketConnection.reg
				,Lua_behaviac_SocketConnection_Seq.reg
				,Lua_behaviac_Packet.reg
				,Lua_behaviac_SocketBase.reg
				,Lua_behaviac_PacketCollection.reg
				,Lua_behaviac_PacketBuffer.reg
				,Lua_behaviac_CustomObjectPool.reg
				,Lua_behaviac_ConnectorInterface.reg
				,Lua_behaviac_BehaviorNode.reg
				,Lua_behaviac_AttachAction.reg
				,Lua_behaviac_AttachAction_ActionConfig.reg
				,Lua_behaviac_Effector.reg
				,Lua_behaviac_Effector_EPhase.reg
				,Lua_behaviac_Effector_EffectorConfig.reg
				,Lua_behaviac_ConditionBase.reg
				,Lua_behaviac_Event.reg
				,Lua_behaviac_Precondition.reg
				,Lua_behaviac_Precondition_EPhase.reg
				,Lua_behaviac_Precondition_PreconditionConfig.reg
				,Lua_behaviac_property_t.reg
				,Lua_behaviac_BsonDeserizer.reg
				,Lua_behaviac_BsonDeserizer_BsonTypes.reg
				,Lua_behaviac_DecoratorNode.reg
				,Lua_behaviac_BehaviorTree.reg
				,Lua_behaviac_EBTStatus.reg
				,Lua_behaviac_TriggerMode.reg
				,Lua_behaviac_BehaviorTask.reg
				,Lua_behaviac_AttachmentTask.reg
				,Lua_behaviac_LeafTask.reg
				,Lua_behaviac_BranchTask.reg
				,Lua_behaviac_CompositeTask.reg
				,Lua_behaviac_SingeChildTask.reg
				,Lua_behaviac_DecoratorTask.reg
				,Lua_behaviac_BehaviorTreeTask.reg
				,Lua_behaviac_Action.reg
				,Lua_behaviac_Assignment.reg
				,Lua_behaviac_Compute.reg
				,Lua_behaviac_Noop.reg
				,Lua_behaviac_Wait.reg
				,Lua_behaviac_WaitforSignal.reg
				,Lua_behaviac_WaitFrames.reg
				,Lua_behaviac_CompositeStochastic.reg
				,Lua_behaviac_CompositeStochastic_CompositeStochasticTask.reg
				,Lua_behaviac_IfElse.reg
				,Lua_behaviac_FAILURE_POLICY.reg
				,Lua_behaviac_SUCCESS_POLICY.reg
				,Lua_behaviac_EXIT_POLICY.reg
				,Lua_behaviac_CHILDFINISH_POLICY.reg
				,Lua_behaviac_Parallel.reg
				,Lua_behaviac_ReferencedBehavior.reg
				,Lua_behaviac_ReferencedBehavior_ReferencedBehaviorTask.reg
				,Lua_behaviac_Selector.reg
				,Lua_behaviac_Selector_SelectorTask.reg
				,Lua_behaviac_SelectorLoop.reg
				,Lua_behaviac_SelectorLoop_SelectorLoopTask.reg
				,Lua_behaviac_SelectorProbability.reg
				,Lua_behaviac_SelectorStochastic.reg
				,Lua_behaviac_Sequence.reg
				,Lua_behaviac_Sequence_SequenceTask.reg
				,Lua_behaviac_SequenceStochastic.reg
				,Lua_behaviac_WithPrecondition.reg
				,Lua_behaviac_And.reg
				,Lua_behaviac_Condition.reg
				,Lua_behaviac_False.reg
				,Lua_behaviac_Or.reg
				,Lua_behaviac_True.reg
				,Lua_behaviac_DecoratorIterator.reg
				,Lua_behaviac_DecoratorAlwaysFailure.reg
				,Lua_behaviac_DecoratorAlwaysRunning.reg
				,Lua_behaviac_DecoratorAlwaysSuccess.reg
				,Lua_behaviac_DecoratorCount.reg
				,Lua_behaviac_DecoratorCountLimit.reg
				,Lua_behaviac_DecoratorFailureUntil.reg
				,Lua_behaviac_DecoratorFrames.reg
				,Lua_behaviac_DecoratorLog.reg
				,Lua_behaviac_DecoratorLoop.reg
				,Lua_behaviac_DecoratorLoopUntil.reg
				,Lua_behaviac_DecoratorNot.reg
				,Lua_behaviac_DecoratorRepeat.reg
				,Lua_behaviac_DecoratorSuccessUntil.reg
				,Lua_behaviac_DecoratorTime.reg
				,Lua_behaviac_DecoratorWeight.reg
				,Lua_behaviac_DecoratorWeight_DecoratorWeightTask.reg
				,Lua_behaviac_FSM.reg
				,Lua_behaviac_FSM_FSMTask.reg
				,Lua_behaviac_StartCondition.reg
				,Lua_behaviac_State.reg
				,Lua_behaviac_State_StateTask.reg
				,Lua_behaviac_Transition.reg
				,Lua_behaviac_WaitState.reg
				,Lua_behaviac_WaitFramesState.reg
				,Lua_behaviac_Variables.reg
				,Lua_behaviac_Method.reg
				,Lua_behaviac_Task.reg
				,Lua_behaviac_Config.reg
				,Lua_behaviac_Workspace.reg
				,Lua_behaviac_Workspace_EFileFormat.reg
				,Lua_behaviac_Workspace_DirectoryMonitor.reg
				,Lua_System_Collections_Generic_List_1_int.reg
				,Lua_System_Collections_Generic_Dictionary_2_int_string.reg
				,Lua_System_String.reg
				,Lua_DG_Tweening_Core_TweenerCore_3_UnityEngine_Vector3_UnityEngine_Vector3_DG_Tweening_Plugins_Options_VectorOptions.reg
				,Lua_DG_Tweening_Core_TweenerCore_3_UnityEngine_Quaternion_UnityEngine_Vector3_DG_Tweening_Plugins_Options_QuaternionOptions.reg
			};
			// Hands the caller its own array. Writing to or reordering it does not affect the
			// result of later calls, because each call builds a new one. The array always has as
			// many entries as listed above and is never null or empty.
			return list;
		}
	}
}
