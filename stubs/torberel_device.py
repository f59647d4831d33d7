#!/usr/bin/python3
"""Stand-in for a TORBEREL unit: an SSH server on 127.0.0.1 port 22 (Debian's python3-paramiko).

Usage: torberel_device.py UNIT_FOLDER USER:PASSWORD [USER:PASSWORD ...]

Each exec request runs with /bin/sh -c in UNIT_FOLDER, on this machine, with stubs/device-bin first
on PATH: its reboot and service only record the request in UNIT_FOLDER/requests.
"""
import os
import socket
import subprocess
import sys
import threading

import paramiko

UNIT = os.path.abspath(sys.argv[1])
ACCOUNTS = dict(account.split(":", 1) for account in sys.argv[2:])
BIN = os.path.join(os.path.dirname(os.path.abspath(__file__)), "device-bin")
ENV = dict(os.environ, PATH=BIN + os.pathsep + os.environ.get("PATH", ""), UNIT_DIR=UNIT)
HOST_KEY = paramiko.RSAKey.generate(2048)


def pump(read, write, close=None):
    """Copies until read gives nothing, then calls close."""
    for data in iter(read, b""):
        write(data)
    if close:
        close()


def run(channel, command):
    proc = subprocess.Popen(["/bin/sh", "-c", command], cwd=UNIT, env=ENV, bufsize=0,
                            stdin=subprocess.PIPE, stdout=subprocess.PIPE, stderr=subprocess.PIPE)
    threading.Thread(target=pump, args=(lambda: channel.recv(32768), proc.stdin.write, proc.stdin.close),
                     daemon=True).start()
    err = threading.Thread(target=pump, args=(lambda: proc.stderr.read(32768), channel.sendall_stderr))
    err.start()
    pump(lambda: proc.stdout.read(32768), channel.sendall)
    err.join()
    channel.send_exit_status(proc.wait())
    channel.close()


class Unit(paramiko.ServerInterface):
    def get_allowed_auths(self, username):
        return "password"

    def check_auth_password(self, username, password):
        return paramiko.AUTH_SUCCESSFUL if ACCOUNTS.get(username) == password else paramiko.AUTH_FAILED

    def check_channel_request(self, kind, chanid):
        if kind == "session":
            return paramiko.OPEN_SUCCEEDED
        return paramiko.OPEN_FAILED_ADMINISTRATIVELY_PROHIBITED

    def check_channel_exec_request(self, channel, command):
        threading.Thread(target=run, args=(channel, command.decode()), daemon=True).start()
        return True


def serve(conn):
    transport = paramiko.Transport(conn)
    transport.add_server_key(HOST_KEY)
    try:
        transport.start_server(server=Unit())
    except (paramiko.SSHException, EOFError):
        transport.close()


def main():
    server = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
    server.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    server.bind(("127.0.0.1", 22))
    server.listen(16)
    while True:
        conn, _ = server.accept()
        threading.Thread(target=serve, args=(conn,), daemon=True).start()


if __name__ == "__main__":
    main()
