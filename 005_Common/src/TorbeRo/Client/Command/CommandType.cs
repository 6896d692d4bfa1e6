namespace TorbeRo.Client.Command
{
	/// <summary>
	/// What a command does; the explorer picks the command factory by it.
	/// </summary>
	public enum CommandType
	{
		clone,
		create_bucket,
		create_link,
		create_rsskey,
		create_public_link,
		create_directory,
		invoke_http,
		move_or_rename,
		read_object_metadata,
		restore,
		set_acl,
		set_storage_class,
		set_metadata,
		set_public_acl,
		set_server_side_encryption,
		create_s3_sign_url,
		create_presgined_url,
		get_bucket_redirection,
		set_bucket_redirection,
		create_nop_command,
		diff_click,
		upload_click,
		download_click,
		upload_sync_click,
		download_sync_click,
		sync_click,
		copy_click,
		copy_to_click,
		cut_click,
		delete_click,
		paste_click,
		create_link_click,
		set_acl_click,
		props_click,
		restore_click,
		create_rss_key_click,
		create_password_click,
		create_s3_signed_url_click,
		create_preassigned_url_click,
		query_unfinished_uploads,
		compare_click,
		drag_and_drop
	}
}
